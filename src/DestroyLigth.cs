/*
 * Destroys this object when its rightmost child lies more than 30 units from the main camera on
 * the X axis, whichever side it is on.
 */
using UnityEngine;

public class DestroyLigth : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		Transform[] allTransform;
		float greater = -1000000000;
		float smallest = 1000000000;
	
		
		// The result also holds this object's own Transform, so a childless object still gets an X
		// range.
		allTransform = GetComponentsInChildren<Transform>();
		
		for(int i = 0; i < allTransform.Length; i++)
		{
			if(allTransform[i].position.x > greater)greater = allTransform[i].position.x;
			
			if(allTransform[i].position.x < smallest)smallest = allTransform[i].position.x;
		}		
		
		float cameraPos = Camera.main.transform.position.x;
		
		// Both branches test the absolute distance: greater 50 with the camera at 10 gives 40,
		// which is over 30, so the object is destroyed.
		if(greater > cameraPos)
		{
			if((greater - cameraPos) > 30)
			{
				Destroy(gameObject);
			}
			
			
			
		}else{
			
			if((cameraPos - greater) > 30)
			{
				Destroy(gameObject);
			}
		}
	}
}
