/*
 * Shows the shield renderer while the static _shieldTurn is set and blinks it every frame while
 * _shieldWarning is set. Both flags are shared, and every instance's Start clears _shieldTurn.
 */
using UnityEngine;

public class SwitchShield : MonoBehaviour {
	
	
	public static bool _shieldTurn = false;
	public static bool _shieldWarning;
	void Start () {

		_shieldTurn = false;
		gameObject.GetComponent<Renderer>().enabled=false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!_shieldTurn){
			gameObject.GetComponent<Renderer>().enabled=false;
		}else{
			if(_shieldWarning){
				if(gameObject.GetComponent<Renderer>().enabled)
					gameObject.GetComponent<Renderer>().enabled=false;
				else
					gameObject.GetComponent<Renderer>().enabled=true;
			}else{
				gameObject.GetComponent<Renderer>().enabled=true;
			}
		}
	}
}
