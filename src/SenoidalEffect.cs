/*
 * Bobs each assigned object up and down on a sine wave around the height it had at Start, leaving
 * its x and z free to change.
 */
using UnityEngine;

public class SenoidalEffect : MonoBehaviour {
	public GameObject[] _elements;
	private Vector3[] _initialPosition;
	public float _speed = 5.0f;
	public float _amplitude = 1.0f;

	// Use this for initialization
	void Start () {
		_initialPosition=new Vector3[_elements.Length];
		for(int i=0;i<_elements.Length;i++){
			_initialPosition[i]=_elements[i].transform.position;
		}
	}
	
	// Update is called once per frame
	void Update () {
		for(int i=0;i<_elements.Length;i++){
			// Adding i to the phase puts neighbours out of step; with amplitude 1 each stays
			// within one unit of its start height.
			_elements[i].transform.position=new Vector3(_elements[i].transform.position.x,Mathf.Sin(Time.time*_speed+i)*_amplitude+_initialPosition[i].y,_elements[i].transform.position.z);
		}
	}
}
