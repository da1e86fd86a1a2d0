/*
 * At start, scales x and z to a tenth of the main orthographic camera's view width and height:
 * size 5 on 1920x1080 gives 17.78 by 10, scale (1.778, 1, 1).
 */
using UnityEngine;

public class ResizeToScreen : MonoBehaviour {

    float vertExtent;
    float horzExtent;
	// Use this for initialization
	void Start () {

        vertExtent = Camera.main.GetComponent<Camera>().orthographicSize * 2f;
        horzExtent = vertExtent * Camera.main.pixelWidth / Camera.main.pixelHeight;

        transform.localScale = new Vector3(horzExtent/10, 1, vertExtent/10);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ChangeCameraMode() { 
		Camera.main.GetComponent<Camera>().orthographic = false;
	}
}
