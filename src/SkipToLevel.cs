/*
 * Pulses a UI Text showing _messageTouch between alpha 0 and 0.8. The first touch anywhere marks
 * the click and loads the _selectLevel scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SkipToLevel : TouchLogicV2 {
    public string _messageBoard,_messageTouch,_selectLevel;
	private bool isHidding=true,onClick;
	private float alpha;
    private Text _text;
	public bool disableTouches;

	// Use this for initialization
	void Start () {
        _text = GetComponent<Text>();
		alpha=0;
		_text.text=_messageTouch;
	}
	
	// Update is called once per frame
	public override void Update () {
		if(!disableTouches){
			base.Update();	
		}
		if(!onClick){
			if (isHidding)
				alpha -= 0.01f;
			else
				alpha += 0.01f;
			if (alpha >= 0.8f)
				isHidding = true;
			if (alpha <= 0.0f)
				isHidding = false;
		}else{
			// Once touched, the fade stops and alpha is pinned to 0, so the text vanishes while
			// the scene loads.
			alpha=0.0f;
		}
        _text.color = new Color(255.0f, 255.0f, 255.0f, alpha);


	}
	public override void OnTouchBeganAnywhere(){
		onClick=true;
		SceneManager.LoadScene (_selectLevel);

	}
}
