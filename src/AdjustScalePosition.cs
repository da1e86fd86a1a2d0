/*
 * Once at start, scales the attached GUITexture to a fifth of its screen-fitted size and sets its
 * pixel inset offset to three quarters of the screen width horizontally and zero vertically.
 */
using UnityEngine;


 
public class AdjustScalePosition : MonoBehaviour
{
	GUITexture myGUITexture;

	void Awake(){
		myGUITexture = this.gameObject.GetComponent<GUITexture>();
	}

	void Start(){

		int heightGUITexture = this.GetComponent<GUITexture>().texture.height;
		int widthGUITexture = this.GetComponent<GUITexture>().texture.width;

		int heightScreen = Screen.height;
		int widthScreen = Screen.width;

		float ratioScreen = (float)widthScreen / heightScreen;
		float ratioGUITexture = (float)widthGUITexture / heightGUITexture; 
		float barHeight;
		float barWidth;
		// A texture with a narrower ratio than the screen fills the screen height, any other fills
		// the width; a 2:1 texture on 1920x1080 fits to 1920x960.
		if(ratioGUITexture <= ratioScreen){
			barHeight = heightScreen;
			barWidth = heightScreen*ratioGUITexture;
		}
		else
		{
			barWidth = widthScreen;
			barHeight = barWidth/ratioGUITexture;
		}
		

		myGUITexture.pixelInset = new Rect(widthScreen * 0.75f, (heightScreen * 0.0f), barWidth * 0.2f, barHeight * 0.2f);
	} 
}
