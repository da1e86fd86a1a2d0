/*
 * Spawns one copy of the light prefab once the child light reports its limit, placing it behind
 * the stored start point.
 */
using UnityEngine;

public class CreateLight : MonoBehaviour {

	bool created;
	public GameObject lighting;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		RayCast2d1 light1 = GetComponentInChildren<RayCast2d1>();
		
		// created makes this run only once per object.
		if(!created && light1.CreateLightLimit()){
			
			float distance = PlayerPrefs.GetFloat("DistanceBetweenLights");
			float startPos = PlayerPrefs.GetFloat("DeadStartX");
			
			// The stored distance is subtracted from the stored start X, so the new light sits to
			// its left.
			Vector3 pos = new Vector3(startPos-distance,transform.position.y,0);
			
			lighting.GetComponentInChildren<RayCast2d1>().AppearLight();
			
			// An object named "SecondLight" triggers the light but spawns no copy.
			if(gameObject.name != "SecondLight")
				Instantiate(lighting, pos, Quaternion.identity);
			
			created = true;
		}
	}
}
