/*
 * Shows text for textDuration seconds: Update counts it down and clears textCheck once it goes
 * negative, and OnGUI draws the label only while textCheck holds and timeScale is exactly 1.
 */
using UnityEngine; 

public class MessageInGame : MonoBehaviour {
	public Color color; 
	[Range(0, 1)]
	public float posX = 0.43f;
	[Range(0, 1)]
	public float posY = 0.3f;
	public string text;
	public float textDuration = 3;
	public int ratioTextSize = 15;
	private GUIStyle style;

	private bool textCheck = true;

	// Use this for initialization
	void Start () {
		style = new GUIStyle();
	}
	
	void Update(){
		if (textCheck){
			textDuration -= Time.deltaTime;
			if (textDuration < 0){
				textCheck = false;
			}
		}
	}
	
	void OnGUI () {
		if (textCheck && Time.timeScale == 1){
		// Font size is the smaller screen side divided by ratioTextSize, e.g. 1080 / 15 = 72
		// pixels.
		style.fontSize = Mathf.Min (Screen.width, Screen.height) / ratioTextSize;	
		style.normal.textColor = color;
		GUI.Label(new Rect(Screen.width*posX-style.fontSize, Screen.height*posY, Screen.width, Screen.height), text, style );
		}
	}
}
