using UnityEngine;
using UnityEngine.SceneManagement;

public class SkipInMenu : TouchLogicV2 {
	
	public GUISkin skinIntroMesagge;
	public string message;
	public string _touchMessage;
	public string NextLevel;
	private bool isHidding=true;
	private float alpha;
	public float width1,height1;
	public bool disableTouches;
	private bool _initialTouch = true;
	public int ratioTextSize=15;

	/// <summary>
	/// _initialTouch starts true; a touch still held when the scene opens sets it false, so that
	/// touch must end first.
	/// </summary>
	void Start(){
		alpha=0;
		if(Input.touchCount>0){
			_initialTouch=false;
		}
	}

	// Update is called once per frame
	public override void Update () {
		if(!disableTouches){
			base.Update();	
		}
		// Alpha moves 0.01 per frame, so one fade takes about 100 frames and speed depends on
		// frame rate.
		if (isHidding)
			alpha -= 0.01f;
		else
			alpha += 0.01f;
		if (alpha >= 1.0f)
			isHidding = true;
		if (alpha <= 0.0f)
			isHidding = false;
	}

	void OnGUI () {
		GUI.skin =skinIntroMesagge;
		skinIntroMesagge.label.fontSize=Mathf.Min(Screen.width, Screen.height)/ratioTextSize;
		GUI.color=new Color(255.0f,255.0f,255.0f,alpha);
		GUI.Label(new Rect(Screen.width/2-width1/2, Screen.height*3/4, width1, height1), _touchMessage);
	}
	/// <summary>
	/// Loads only after a touch has ended in this scene, so the press that opened the scene does
	/// not skip it.
	/// </summary>
	public override void OnTouchBeganAnywhere(){
		if(_initialTouch){
			SceneManager.LoadScene(NextLevel);
		}
	}
	public override void OnTouchEndedAnywhere(){
		_initialTouch=true;
	}
}
