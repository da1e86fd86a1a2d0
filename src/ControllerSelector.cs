/*
 * Switches on the mobile control plane when the scene starts.
 */
using UnityEngine;

public class ControllerSelector : MonoBehaviour {

	public GameObject _planeDesktop;
	public GameObject _skipDesktop;
	public GameObject _planeMobile;
	// Use this for initialization
	void Start () {
	
		_planeMobile.SetActive(true);
	}
	
	
}
