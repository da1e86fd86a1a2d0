/*
 * Destroys this light when its child light is out of range, and removes all "Luz" lights while the
 * saved player status is false.
 */
using UnityEngine;

public class DestroyLightDistance : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Needs a RayCast2d1 on this object or a child.
		RayCast2d1 lighting = GetComponentInChildren<RayCast2d1>();
		
		if(lighting.OutOfLimit()){
			
			Destroy(gameObject);
		}
		
		// A false status is how the death code marks the player as dead.
		bool status = PlayerPrefsX.GetBool("PlayerStatus");
		
		if(!status)
		{
			
			if(GameObject.FindGameObjectsWithTag("Luz").Length > 0)
			{
				GameObject[] light;
				light = GameObject.FindGameObjectsWithTag("Luz");
				
				for(int i = 0; i < light.Length; i++)Destroy(light[i]);
			}
		}
	}
}
