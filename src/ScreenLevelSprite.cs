using UnityEngine;

public class ScreenLevelSprite : MonoBehaviour {

	public enum _positions {
		right,
		center,
		left
	}
	
	float worldScreenHeight;
	float worldScreenWidth;
	public _positions _position;
	float fitToScreenWidth;
	
	float fitToScreenHeight = 1f;

	public float scaleLeft = 2f;
	public float scaleCenter = 2f;
	public float scaleRight = 1.7f;
	
	private SpriteRenderer _spriteRenderer;
	// Use this for initialization
	void Start () {
		_spriteRenderer = GetComponent(typeof(SpriteRenderer))  as SpriteRenderer;
		transform.localScale = new Vector3(1, 1, 1);
		
		// Sprite bounds are measured at scale 1, which is why localScale is reset above.
		float spriteWidth = _spriteRenderer.sprite.bounds.size.x;
		float spriteHeight = _spriteRenderer.sprite.bounds.size.y;
		
		worldScreenHeight = Camera.main.orthographicSize * 2;
		// Orthographic world width is height times the aspect ratio; for example, size 5 gives
		// height 10, and at 1920x1080 the width is about 17.78.
		worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

		// to scale to the screen width see below
		if (fitToScreenWidth != 0) {
			float newscaleX = worldScreenWidth / spriteWidth / fitToScreenWidth;
			_spriteRenderer.transform.localScale = new Vector3 (newscaleX, _spriteRenderer.transform.localScale.y, _spriteRenderer.transform.localScale.z);
		}
		// to scale to the screen height see below      
		if (fitToScreenHeight != 0) {
			// The new x takes the current y scale, which is 1 at this point. y becomes screen
			// height over sprite height, because fitToScreenHeight is 1.
			_spriteRenderer.transform.localScale = new Vector3(_spriteRenderer.transform.localScale.y, (worldScreenHeight / spriteHeight) / fitToScreenHeight, _spriteRenderer.transform.localScale.z);
		}
		
		// Position background to left, right, or center of screen;		
		if (_position == _positions.left) {
			transform.position = new Vector3(-worldScreenWidth/2, transform.position.y, transform.position.z);
			// Each position overwrites the x scale set above with its own public factor.
			transform.localScale = new Vector3(scaleLeft, transform.localScale.y, transform.localScale.z);
		} else {
			if (_position == _positions.right) {
				transform.position = new Vector3(worldScreenWidth/2, transform.position.y, transform.position.z);
				transform.localScale = new Vector3(scaleRight, transform.localScale.y, transform.localScale.z);
			} else {
				transform.position = new Vector3(0, transform.position.y, transform.position.z);
				transform.localScale = new Vector3(scaleCenter, transform.localScale.y, transform.localScale.z);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

}
