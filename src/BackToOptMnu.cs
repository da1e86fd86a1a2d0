/*
 * Draws a message label in the lower quarter of the screen while the "skipEnable" preference is
 * true (default true), and loads NextLevel on any key press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToOptMnu : MonoBehaviour {
	public GUISkin skinIntroMesagge;
	private bool isHidding;
	private float alpha;
	public string message;
	public float width1,height1;
	public string NextLevel;

	void Start()
	{
		alpha = 0;
	}

	void Update()
	{
		// Alpha bounces between 0 and 1 by 0.01 per frame, taking about 100 frames each way.
		if(isHidding)
			alpha -= 0.01f;
		
		else
			alpha += 0.01f;
		
		if (alpha >= 1.0f)
			isHidding = true;
		
		if(alpha <= 0.0f)
			isHidding = false;
	}

	void OnGUI()
	{
		bool isSkipEnable = PlayerPrefsX.GetBool("skipEnable",true);
		if(isSkipEnable )
		{
			GUI.skin = skinIntroMesagge;
			GUI.color =  new Color (255f, 255f, 255f, alpha);
			GUI.Label(new Rect(Screen.width/2-width1/2,Screen.height*3/4,width1,height1),message);

			if(Event.current.type == EventType.KeyDown)
				SceneManager.LoadScene(NextLevel);
		}
	}
}
