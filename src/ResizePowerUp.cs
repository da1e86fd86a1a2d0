/*
 * Pulses x and y scale by resizeLenght per frame between the starting x scale plus and minus
 * _resizeOffset, running only while the object is visible to a camera.
 */
using UnityEngine;
 


public class ResizePowerUp : MonoBehaviour {
	float MaxScaleX;
	float MinScaleX;
	public int _initialFactor;
	public float resizeLenght;
	public float _resizeOffset = 0.5f;
	bool growing=true;
	// Use this for initialization
	void Start () {
		MaxScaleX=gameObject.transform.localScale.x + _resizeOffset;
		MinScaleX=gameObject.transform.localScale.x - _resizeOffset;
		// Pulls the scale _initialFactor steps below its start, shifting where in the cycle the
		// pulse begins.
		gameObject.transform.localScale += new Vector3(-resizeLenght*_initialFactor,-resizeLenght*_initialFactor,0);

		// Update stays off until OnBecameVisible enables the script.
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (growing) {
			gameObject.transform.localScale += new Vector3(resizeLenght,resizeLenght,0);
			if (gameObject.transform.localScale.x >= MaxScaleX){
				growing = false;
			}
		}else{
			gameObject.transform.localScale += new Vector3(-resizeLenght,-resizeLenght,0);
			if (gameObject.transform.localScale.x <= MinScaleX){
				growing = true;
			}
		}
		
		
	}


	void OnBecameVisible() {
		enabled = true;
	}
	
	void OnBecameInvisible() {
		enabled = false;
	}
}
