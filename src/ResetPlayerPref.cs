using UnityEngine;

/// <summary>
/// Start and Update are empty; this has no behaviour.
/// </summary>
public class ResetPlayerPref : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
