/*
 * Spins the transform about z in a coroutine started at Start, turning angleStep * speed *
 * deltaTime * rotationDirection degrees per frame, e.g. 5 * 100 * 0.02 = 10.
 */
using UnityEngine;
using System.Collections;

// Rotates the attached transform containinously
public class Rotation : MonoBehaviour {

	public float speed = 100.0f;
	[Range(-1, 1)]
	public int rotationDirection = 1;
	[Range(0, 10)]
	public int angleStep = 5;

	// Use this for initialization
	void Start () {
		StartCoroutine(Spinning());
	}

	IEnumerator Spinning() {
		while(true){
			var stepTime = Time.deltaTime * speed;
			transform.Rotate(new Vector3(0, 0, angleStep) * stepTime * rotationDirection);
			yield return null;
		}
	}
}
