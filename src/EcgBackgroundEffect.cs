/*
 * Runs a one-time frame-counted pulse animation by switching which of five planes is visible, then
 * leaves only the fifth shown.
 */
using UnityEngine;

public class EcgBackgroundEffect : MonoBehaviour {

	/// <summary>
	/// Needs at least five entries, because indices 0 to 4 are used directly.
	/// </summary>
	public GameObject[] _planeEcg;

	/// <summary>
	/// Counts Update calls, so timing depends on frame rate: 250 frames last about 4.2 seconds at
	/// 60 fps.
	/// </summary>
	int _timeCont;
	bool _active = true;
	// Use this for initialization
	void Start () {
	
		// Plane 4 stays on throughout; only planes 0 to 3 switch.
		_planeEcg[0].SetActive(false);
		_planeEcg[1].SetActive(false);
		_planeEcg[2].SetActive(false);
		_planeEcg[3].SetActive(false);
		_planeEcg[4].SetActive(true);
	}

	void Update () {
		// Runs only while _active is true: from the start, for one pass that ends by clearing it.
		if(_active)
		{
			# region LineEffect
			// At count 0 no range matches, so the first frame keeps the Start state; frames 1 to
			// 50 show plane 0.
			if(_timeCont > 0 && _timeCont <= 50){
				_planeEcg[0].SetActive(true);
				_planeEcg[1].SetActive(false);
				_planeEcg[2].SetActive(false);
				_planeEcg[3].SetActive(false);
				_planeEcg[4].SetActive(true);

			}

			if(_timeCont > 50 && _timeCont <= 100){
				_planeEcg[0].SetActive(false);
				_planeEcg[1].SetActive(true);
				_planeEcg[2].SetActive(false);
				_planeEcg[3].SetActive(false);
				_planeEcg[4].SetActive(true);
			}
			
			if(_timeCont > 100 && _timeCont <= 150){
				_planeEcg[0].SetActive(false);
				_planeEcg[1].SetActive(false);
				_planeEcg[2].SetActive(true);
				_planeEcg[3].SetActive(false);
				_planeEcg[4].SetActive(true);
			}

			// From 150 on the ranges shorten, so planes 1, 2 and 3 switch faster.
			if(_timeCont > 150 && _timeCont <= 170){
				_planeEcg[0].SetActive(false);
				_planeEcg[1].SetActive(true);
				_planeEcg[2].SetActive(false);
				_planeEcg[3].SetActive(false);
				_planeEcg[4].SetActive(true);
			}

			if(_timeCont > 170 && _timeCont <= 190){
				_planeEcg[0].SetActive(false);
				_planeEcg[1].SetActive(false);
				_planeEcg[2].SetActive(true);
				_planeEcg[3].SetActive(false);
				_planeEcg[4].SetActive(true);
			}

			if(_timeCont > 190 && _timeCont <= 200){
				_planeEcg[0].SetActive(false);
				_planeEcg[1].SetActive(false);
				_planeEcg[2].SetActive(false);
				_planeEcg[3].SetActive(true);
				_planeEcg[4].SetActive(true);
			}

			if(_timeCont > 200 && _timeCont <= 210){
				_planeEcg[0].SetActive(false);
				_planeEcg[1].SetActive(false);
				_planeEcg[2].SetActive(true);
				_planeEcg[3].SetActive(false);
				_planeEcg[4].SetActive(true);
			}

			// This range matches the one above and runs after it, so plane 3 is what stays visible
			// from 201 to 210.
			if(_timeCont > 200 && _timeCont <= 210){
				_planeEcg[0].SetActive(false);
				_planeEcg[1].SetActive(false);
				_planeEcg[2].SetActive(false);
				_planeEcg[3].SetActive(true);
				_planeEcg[4].SetActive(true);
			}

			if(_timeCont > 210 && _timeCont <= 240){
				_planeEcg[0].SetActive(false);
				_planeEcg[1].SetActive(false);
				_planeEcg[2].SetActive(true);
				_planeEcg[3].SetActive(false);
				_planeEcg[4].SetActive(true);
			}

			if(_timeCont > 240 && _timeCont <= 250){
				_planeEcg[0].SetActive(false);
				_planeEcg[1].SetActive(false);
				_planeEcg[2].SetActive(false);
				_planeEcg[3].SetActive(true);
				_planeEcg[4].SetActive(true);
			}

			// Past 250 only plane 4 is left, and clearing _active stops the sequence for good.
			if(_timeCont > 250){
				_planeEcg[0].SetActive(false);
				_planeEcg[1].SetActive(false);
				_planeEcg[2].SetActive(false);
				_planeEcg[3].SetActive(false);
				_planeEcg[4].SetActive(true);
				_timeCont = 0;
				_active = false;

			}
			#endregion

			// Counting after the checks means each block sees the value from before this frame's
			// increment.
			_timeCont ++;
		}
	}
}
