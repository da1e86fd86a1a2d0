/*
 * Sets the Animator's "Down" flag when a Player enters this trigger, and clears it once the object
 * reaches the target object's position.
 */
using UnityEngine;

public class CometAnimation : MonoBehaviour {

	Animator _anim;
	public GameObject _finalPosition;


	// Use this for initialization
	void Start () {
        _anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
        // Unity's Vector3 equality allows only a tiny tolerance, so the flag clears only when the
        // movement lands on the target.
        if (transform.position == _finalPosition.transform.position)
        {
            _anim.SetBool("Down", false);
        }
        
        
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            _anim.SetBool("Down", true);
        }
    }
}
