using UnityEngine;

/// <summary>
/// Jump button: a touch that begins on its GUITexture shows the pressed texture and makes the
/// player jump; its end shows the normal texture again.
/// </summary>
public class TouchJump : TouchLogicV2 {

	public Texture _normalButton;
	public Texture _pressedButton;

	public override void OnTouchBegan () {
		GetComponent<GUITexture>().texture = _pressedButton;
		Camera.main.GetComponent<FindPlayer>().OnTouchJump(true);
	}

	public override void OnTouchEnded () {
		GetComponent<GUITexture>().texture = _normalButton;
		Camera.main.GetComponent<FindPlayer>().OnTouchJump(false);
	}
}
