using UnityEngine;

/// <summary>
/// The stick of the joystick; stopping it puts it back where it started and stops the player's
/// horizontal move.
/// </summary>
public class UIJoyStick : MonoBehaviour {

	Vector3 _startPosition;

	void Awake () {
		_startPosition = transform.localPosition;
	}

	public void StopJoyStick () {
		transform.localPosition = _startPosition;
		Camera.main.GetComponent<FindPlayer>().OnTouchMoveHor(0);
	}
}
