/*
 * Fades the attached TextMesh in and out by 0.01 alpha per frame, starting fully transparent, and
 * draws a fixed label along the bottom of the screen at the same alpha.
 */
using UnityEngine;

public class SkipIntro:MonoBehaviour{
	bool isHidding=false;
	private float alpha;
	// Use this for initialization
	void Start () {
		GetComponent<TextMesh>().color=new Color(255.0f,255.0f,255.0f,0.0f);
	}

	// Update is called once per frame
	void Update () {
		// Alpha is read back from the mesh colour each frame, so that colour, not the field,
		// carries the fade between frames.
		alpha=GetComponent<TextMesh>().color.a;
		if(isHidding){
			alpha-=0.01f;
			GetComponent<TextMesh>().color=new Color(255.0f,255.0f,255.0f,alpha);
		}
		else{
			alpha+=0.01f;
			GetComponent<TextMesh>().color=new Color(255.0f,255.0f,255.0f,alpha);
		}
		if(GetComponent<TextMesh>().color.a==1.0f)
			isHidding=true;
		if(GetComponent<TextMesh>().color.a==0.0f)
			isHidding=false;
	}
	
	void OnGUI () {
		GUI.color=new Color(255.0f,255.0f,255.0f,alpha);
		GUI.Label(new Rect(0, Screen.height - 64, Screen.width, 64), "asdfasdfasdfdf");
	}

}
