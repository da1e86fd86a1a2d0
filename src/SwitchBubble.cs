/*
 * Shows the bubble and enables its collider while the static _bubbleTurn is set, and hides both
 * otherwise. The flag is shared by every instance. While _bubbleWarning is also set, the renderer
 * toggles every frame to blink. Each instance's Start clears _bubbleTurn for all instances.
 */
using UnityEngine;

public class SwitchBubble : MonoBehaviour {
	
	
	public static bool _bubbleTurn = false;
	public static bool _bubbleWarning;
	void Start () {

		_bubbleTurn = false;
		gameObject.GetComponent<Renderer>().enabled=false;
		gameObject.GetComponent<Collider2D>().enabled=false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!_bubbleTurn){
			gameObject.GetComponent<Renderer>().enabled=false;
			gameObject.GetComponent<Collider2D>().enabled=false;
		}else{
			if(_bubbleWarning){
				if(gameObject.GetComponent<Renderer>().enabled)
					gameObject.GetComponent<Renderer>().enabled=false;
				else
					gameObject.GetComponent<Renderer>().enabled=true;
			}else{
				gameObject.GetComponent<Renderer>().enabled=true;
			}
			gameObject.GetComponent<Collider2D>().enabled=true;
		}
	}
}
