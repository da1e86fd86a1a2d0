/*
 * Pulses the object's scale: each frame x and y change by resizeLenght, reversing once x passes
 * 0.5 above or below its starting value.
 */
using UnityEngine;

public class ResizeFrontLight : MonoBehaviour {

	float MaxScaleX;
	float MinScaleX;
	public float resizeLenght;
	
	bool growing=true;
	// Use this for initialization
	void Start () {
		// The bounds come from the scale at Start.
		MaxScaleX=gameObject.transform.localScale.x + 0.5f;
		MinScaleX=gameObject.transform.localScale.x - 0.5f;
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
}
