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

		// Integer division truncates the ratios, e.g. 1920x1080 gives 1. A texture taller than
		// wide gives 0, and so a zero-width bar.
		int ratioScreen = widthScreen / heightScreen;
		int ratioGUITexture = widthGUITexture / heightGUITexture; 
		int barHeight;
		int barWidth;
		if(ratioGUITexture <= ratioScreen){
			barHeight = heightScreen;
			barWidth = heightScreen*ratioGUITexture;
		}
		else
		{
			barWidth = widthScreen;
			barHeight = barWidth/ratioGUITexture;
		}
		

		// Placed at 75% of the screen width at the bottom edge, at 20% of the computed bar size.
		myGUITexture.pixelInset = new Rect(widthScreen * 0.75f, (heightScreen * 0.0f), barWidth * 0.2f, barHeight * 0.2f);
	} 
}
