/*
 * Moves the object along a chain of waypoint objects forever, easing between them, after turning
 * it once to face the first waypoint.
 */
using UnityEngine;
using System.Collections;

public class CometMovement : MonoBehaviour {

	public GameObject[] _next;
	private Vector3 posOrigin;
	public float slowSpeed = 3f;
	public float timeDelay = 0.2f;
	Animator anim;

	IEnumerator Start ()
	{
		posOrigin = transform.position;
		
		if (_next != null && _next.Length > 0)
		{
			Vector3 direction = _next[0].transform.position - posOrigin;
			// The angle is measured from the vertical axis because it is x divided by y.
			float angle = Mathf.Atan(direction.x / direction.y);
			// Atan alone cannot tell above from below, so 180 degrees is added when the first
			// waypoint is higher.
			if(_next[0].transform.position.y > transform.position.y)
			{
				transform.eulerAngles = new Vector3 (0,0,Mathf.Round(transform.eulerAngles.z + -(angle * 180 / Mathf.PI) + 180));
			}else{
				transform.eulerAngles = new Vector3 (0,0,Mathf.Round(transform.eulerAngles.z + -(angle * 180 / Mathf.PI)));
			}

			while(true)
			{
				for(int i = 0; i < _next.Length; i++)
				{
					// Each lap starts from the spawn position, so after the last waypoint the
					// object goes back to its origin.
					yield return StartCoroutine(movePos(transform,i == 0 ? posOrigin : _next[i-1].transform.position,_next[i].transform.position, slowSpeed));
				}
			}
			
		}else{
			
			Debug.Log("Please, add EmptyGameObject to Element inside the Size.");
		}
	}
		
	IEnumerator movePos(Transform thisTrans, Vector3 startPos, Vector3 endPos, float time)
	{
		float i = 0f;
		
		// With slowSpeed 3, rate is about 0.333, so i passes 1 after about 3 seconds; Lerp clamps
		// any overshoot to the end point.
		float rate = 1/time;
		while(i < 1)
		{
			i += Time.deltaTime * rate;
			thisTrans.position = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
		// Pauses timeDelay seconds after each leg.
		yield return new WaitForSeconds(timeDelay);
		
	}
}
