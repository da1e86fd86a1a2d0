/*
 * Records its local position at Awake; StopJoyStick moves it back there.
 */
using UnityEngine;

public class UIJoyBase : MonoBehaviour {

	Vector3 _startPosition;

	void Awake () {
		_startPosition = transform.localPosition;
	}

	public void StopJoyStick () {
		transform.localPosition = _startPosition;
	}
}
