using UnityEngine;

/// <summary>
/// Base of the touch screens. Each frame it hands every touch on: to OnTouchBegan and OnTouchEnded
/// when it is on this object's GUITexture, and to the Anywhere handlers wherever it is.
/// </summary>
public class TouchLogicV2 : MonoBehaviour {

	// Index of the touch being handed on, for the handlers to read.
	public static int currTouch = 0;

	public virtual void Update () {
		GUITexture myGUITexture = GetComponent<GUITexture>();
		for (int i = 0; i < Input.touchCount; i++) {
			currTouch = i;
			Touch touch = Input.GetTouch(i);

			if (myGUITexture != null && myGUITexture.GetScreenRect().Contains(touch.position)) {
				if (touch.phase == TouchPhase.Began)
					OnTouchBegan();
				if (touch.phase == TouchPhase.Ended)
					OnTouchEnded();
			}

			if (touch.phase == TouchPhase.Began)
				OnTouchBeganAnywhere();
			if (touch.phase == TouchPhase.Moved)
				OnTouchMovedAnywhere();
			if (touch.phase == TouchPhase.Ended)
				OnTouchEndedAnywhere();
		}
	}

	public virtual void OnTouchBegan () {}
	public virtual void OnTouchEnded () {}
	public virtual void OnTouchBeganAnywhere () {}
	public virtual void OnTouchMovedAnywhere () {}
	public virtual void OnTouchEndedAnywhere () {}
}
