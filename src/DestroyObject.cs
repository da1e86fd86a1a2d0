/*
 * Public method that destroys the object it is attached to when called.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour {

	public void DestroyAnimation () {
	
		Destroy(gameObject);
	}

}
