/*
 * Shows a TextMesh message only while its renderer is visible, applying one effect chosen by
 * _type. Start caches the text, scale and color, then blanks the text and disables the component
 * until OnBecameVisible. Type 1 fades the alpha in and out through coroutines started on a
 * repeating schedule. Types 2 and 3 run each frame from Update, pulsing the scale or cycling the
 * color. OnBecameInvisible disables the component again and blanks the text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BackGroundMessage : MonoBehaviour {
	public int _type;
	public float _scale;
	public float _fadeDuration;
	public Color _color;
	public float _changeColorDuration;

	private float _growspeed = 0.005f;
	private float _initialScale;
	private bool _growingUp = true;
	private Color _originalColor;
	private bool _handle = false;
	private int _colorChange = 1;

	private string _text;
	private void Start () {
		// Keeps Update off until the object becomes visible.
		enabled = false;
		_text = GetComponent<TextMesh>().text;
		GetComponent<TextMesh>().text = string.Empty;
		_initialScale = transform.localScale.x;
		_originalColor = GetComponent<TextMesh>().color;
	}
	
	void Update () {
		MoveEffect(_type);
	}

	void MoveEffect(int type) {
		switch ( type ) {
			case 2 : //Grow effect
				GrowUpDown(_scale);
				break;
			case 3: //Change color effect
				ChangeColor();
				break;
		}
	}

	void FadeText(){
		if (_handle)
			StartCoroutine(doEffects(_fadeDuration));
	}

	private IEnumerator doEffects(float duration) {
		yield return StartCoroutine(Fade(0,1,duration));
		yield return new WaitForSeconds (1);
		yield return StartCoroutine(Fade(1,0,duration));
		yield return new WaitForSeconds (4);
	}

	/// <summary>
	/// Sets alpha to Lerp(start, end, elapsed/duration) each frame, keeping RGB. After each yield
	/// the alpha jumps to end, and the next pass overwrites it until elapsed reaches duration.
	/// </summary>
	private IEnumerator Fade( float start, float end, float duration) {		
		float startTime = Time.time;
		
		float elapsed;
        do {
            elapsed = Time.time - startTime;
            float normalisedTime = Mathf.Clamp( elapsed/duration, 0.0f, 1.0f );
            float coloR = GetComponent<TextMesh>().color.r;
            float coloG = GetComponent<TextMesh>().color.g;
            float coloB = GetComponent<TextMesh>().color.b;
            GetComponent<TextMesh>().color = new Color(coloR, coloG, coloB, Mathf.Lerp( start, end, normalisedTime ));

            yield return null;
            
            GetComponent<TextMesh>().color = new Color(coloR, coloG, coloB, end);
        } while( elapsed < duration );        
    }

	/// <summary>
	/// Moves x and y by 0.005 per frame, so speed depends on frame rate. It turns down at _scale
	/// and back up at the scale read in Start.
	/// </summary>
	void GrowUpDown(float scale) {
		float localScale = transform.localScale.x;
		if (_growingUp) {
			if (localScale < scale)
				transform.localScale += new Vector3(_growspeed,_growspeed,0);
			else
				_growingUp = false;
		} else {
			if (localScale > _initialScale)
				transform.localScale -= new Vector3(_growspeed,_growspeed,0);
			else
				_growingUp = true;
		}
	}

	/// <summary>
	/// Eases 10% of the remaining gap per frame toward the current target, then switches target
	/// once within 0.05 of either color. At the start the color matches the original, so it heads
	/// for _color first.
	/// </summary>
	void ChangeColor () {
		if (CompareRGBColor(GetComponent<TextMesh>().color,_color))
			_colorChange = 1;
		if (CompareRGBColor(GetComponent<TextMesh>().color,_originalColor))
			_colorChange = 2;
		if (_colorChange == 2)
			GetComponent<TextMesh>().color = Color.Lerp(GetComponent<TextMesh>().color,_color,0.1f);
		
		if (_colorChange == 1)
			GetComponent<TextMesh>().color =  Color.Lerp(GetComponent<TextMesh>().color,_originalColor,0.1f);
	}

	IEnumerator ChangeNewColor() {
		GetComponent<TextMesh>().color = Color.Lerp(GetComponent<TextMesh>().color, _color, Time.time);
		yield return null;
	}

	IEnumerator ChangeOriginalColor(float duration) {
		GetComponent<TextMesh>().color = Color.Lerp(GetComponent<TextMesh>().color, _originalColor, Time.time);
		yield return null;		
	}

	/// <summary>
	/// Compares only RGB by straight-line distance; alpha is ignored.
	/// </summary>
	private bool CompareRGBColor(Color color1, Color color2) {
		Vector3 colorOne = new Vector3(color1.r,color1.g,color1.b);
		Vector3 colorTwo = new Vector3(color2.r,color2.g,color2.b);
		if (Vector3.Distance(colorOne,colorTwo) < 0.05)		
			return true;
		return false;			
	}

	void OnBecameVisible () {
		enabled = true;
		if (_type == 1) {
			_handle = true;
			// First run after 1 s, then every 2*_fadeDuration+2 s, so with _fadeDuration 1 a fade
			// cycle starts every 4 s.
			InvokeRepeating ("FadeText", 1,_fadeDuration*2+2);		
		}
		GetComponent<TextMesh>().text = _text;
	}

	void OnBecameInvisible () {
		enabled = false;
		if (_type == 1) {
			_handle = true;
			CancelInvoke("FadeText");
		}
		GetComponent<TextMesh>().text = string.Empty;
	}

}
