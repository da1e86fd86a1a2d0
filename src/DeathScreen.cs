/*
 * Full-screen black overlay shown on death. It shows a banner ad, fades in, moves the camera to
 * the last checkpoint while the screen is black, then fades out and destroys itself along with the
 * banner.
 */
using UnityEngine;
using System.Collections;

public class DeathScreen : MonoBehaviour {
	
	GameManager _game;
	AdMobScript _admob;
	public float durationFade = 1.8f;
	public float timeBlack = 1.0f;
	
	void Awake()
	{
		_game = Camera.main.GetComponent<GameManager>();
		// With the defaults this is 1.8 × 2 + 1.0 = 4.6 seconds, the length of fade in, hold and
		// fade out.
		Invoke("destroyScreen",durationFade * 2 + timeBlack);
		
		_admob = Camera.main.GetComponent<AdMobScript>();
		_admob.ShowBanner();
	}
	
	// Use this for initialization
	IEnumerator Start () {	
		
		Rect newSize = new Rect(0,0,Screen.width,Screen.height);
		GetComponent<GUITexture>().pixelInset = newSize;
		
		GetComponent<GUITexture>().color = new Color(0,0,0,0);
		yield return StartCoroutine(Fade(0,1,durationFade));				
		// The camera jump happens at full black, so the player never sees it.
		_game.TryCameraToFindLastCheckpoint();
		_game.SetCheckBG(true);
		yield return new WaitForSeconds(timeBlack);
		yield return StartCoroutine(Fade(1,0,durationFade));
				
	}
	
	IEnumerator Fade(float start, float end, float duration)
	{
		float startTime = Time.time;
		float elapsed;

	    do
		{
			elapsed = Time.time - startTime;
			// Clamping keeps alpha within start and end even when a frame runs past the duration.
			float normalisedTime = Mathf.Clamp (elapsed/duration, 0f, 1f);
			
			GetComponent<GUITexture>().color = new Color(0,0,0,Mathf.Lerp(start,end,normalisedTime));
			yield return null;
			
			// The end alpha is set after each frame and then replaced by the next lerp, so only
			// the last pass leaves it in place.
			GetComponent<GUITexture>().color = new Color(0,0,0,end);
		
		}while(elapsed < duration);
	}
	
	void destroyScreen()
	{
		_admob.HideBanner();
		Destroy(gameObject);		
	}
}
