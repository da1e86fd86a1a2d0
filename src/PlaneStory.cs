/*
 * Start sizes this object to the orthographic camera's view height, with width 1.6 times that
 * height. It then sets x to a point five units left of the current x, plus 1.25 half view widths.
 */
using UnityEngine;

public class PlaneStory : MonoBehaviour {
	float vertExtent;
	float horzExtent;
	string _originMesh;
	
	// Use this for initialization
	void Start () {
		_originMesh = GetComponent<MeshFilter>().sharedMesh.name;

		vertExtent = Camera.main.GetComponent<Camera>().orthographicSize * 2.0f;
		horzExtent = vertExtent / 2.0f * Camera.main.pixelWidth / Camera.main.pixelHeight;
		float left = transform.position.x - 5.0f;

		// Unity's built-in Plane mesh spans 10 units, hence the division by 10; a Quad spans one
		// unit.
		if(_originMesh == "Plane")
			transform.localScale = new Vector3(vertExtent/10.0f * 1.6f ,1 ,vertExtent/10.0f);
		if(_originMesh == "Quad")
			transform.localScale = new Vector3(vertExtent*1.6f ,vertExtent , 1);

		transform.position = new Vector3(left + horzExtent * 1.25f , transform.position.y, transform.position.z);
	}
}
