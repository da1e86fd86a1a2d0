/*
 * Drives a level-select carousel. Checkpoint objects are laid out in a row, each one unlocked or
 * locked from saved preferences. The single index currenImg names the checkpoint the carousel
 * rests on. Touch callbacks go to that checkpoint's SelectLevelMenu and also check a back button
 * built at Start as a GUITexture. Public methods shift the container from a touch position
 * (moveContainerStayTouch), pick the index nearest the start position (GetNearCheckPoint) or step
 * it (arrowDown). VerifyLevelLight and a repeating blink keep the lock-state lights in line with
 * the index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Slider2:TouchLogicV2 {
	public GUISkin LevelMessage;
	public GUISkin _skinBackButton;
	public GameObject[] chkPoints;
    public GameObject _LoadingPlane;
	public GameObject contChkpoint;
	
	int marginX = 6;
	[HideInInspector]
	public float posOX;
	int totalImg;
	int currenImg;
	
	float posXcontainer,totalWidth;
    public Texture2D blockTexture, blockTextureBack;
	
	bool[] _checkBool;
    Vector3[] _checkVector;
	
	 GameObject exit;
    public GameObject _activeLightLevel, _activeLightLevelHover, _inactiveLightLevel, _inactiveLightLevelHover;
    private bool _stateHoverLight,_activeHoverLight;
	void Start () {
		// Restores normal time so the menu and its InvokeRepeating blink run even if an earlier
		// scene left time paused.
		Time.timeScale=1;
		_stateHoverLight=true;
		_activeHoverLight=true;
		
		totalImg=chkPoints.Length;
		// The container's starting world x is the reference for every later carousel offset.
		posXcontainer=contChkpoint.transform.position.x;
		arrageImg();
		
		// Both arrays are requested with length totalImg, so entry i pairs with chkPoints[i]. The
		// arguments give false and a zero vector as defaults.
		_checkBool=PlayerPrefsX.GetBoolArray("LevelBool",false,totalImg);
		_checkVector=PlayerPrefsX.GetVector3Array("CheckVector",new Vector3(0.0f,0.0f,0.0f),totalImg);
        if (chkPoints.Length > 0)
        for (int i = 0; i < chkPoints.Length; i++)
        {
            if (_checkBool[i]){
                // An unlocked checkpoint gets its saved vector, its index i and the level number
                // i+1, so the first checkpoint is level 1.
                chkPoints[i].GetComponent<SelectLevelMenu>().Initialize(_checkVector[i], i,i+1);
                chkPoints[i].GetComponent<SelectLevelMenu>().Activate(true);
            }
            else{
                chkPoints[i].GetComponent<Renderer>().material.mainTexture = blockTexture;
				chkPoints[i].GetComponent<SelectLevelMenu>().Activate(false);
			}
        }

        // currenImg is still 0 here, so the first checkpoint's lock state picks the initial
        // lights.
        VerifyLevelLight();

        exit = new GameObject();
		exit.name="Back";
        // With zero scale, the GUITexture's pixelInset alone sets its on-screen rectangle.
        exit.transform.localScale = Vector3.zero;
        exit.AddComponent<GUITexture>();
        exit.GetComponent<GUITexture>().texture = _skinBackButton.button.normal.background;
        float newHeight;
        float newWidth;
        float originalHeight = exit.GetComponent<GUITexture>().texture.height;
        float originalWidth = exit.GetComponent<GUITexture>().texture.width;
        float wantedHeight = Screen.height;
        float wantedWidth = Screen.width;
        float screenratio = wantedWidth / wantedHeight;
        float imageratio = originalWidth / originalHeight;

        if (imageratio <= screenratio)
        {
            newHeight = wantedHeight;
            newWidth = newHeight * imageratio;
        }
        else
        {
            newWidth = wantedWidth;
            newHeight = newWidth / imageratio;
        }
		// Integer screen maths: on 1920x1080 the button sits at x 1520, y 120 and measures 320 by
		// 180 pixels.
		exit.GetComponent<GUITexture>().pixelInset = new Rect(19*Screen.width/24, 10*Screen.height/90, Screen.width/6, Screen.height/6);
		// Starts the hover blink after 1 second, then calls it every 0.5 seconds.
		InvokeRepeating("ActiveActualHoverLight",1,0.5f);
    }
	
	public override void Update () {
		base.Update();
    }
	
	void arrageImg()
	{
		// totalWidth starts at 0 and grows by marginX, so checkpoints land at local x 0, 6, 12 and
		// so on. Their y and z are copied from this object's local position.
		for (int i = 0; i < totalImg; i++)
        {
	      	Vector3 posImg = transform.localPosition;
           	posImg.x = totalWidth;
            GameObject imgObje = chkPoints[i];
            imgObje.transform.localPosition = posImg;
            imgObje.transform.localScale = new Vector3(0.5f,1.0f,0.5f);
            totalWidth += marginX;
        }
	}
	
	public void arrowDown(bool rightDirection)
    {
        // changeImg drops any step past either end, so stepping left at index 0 does nothing.
        if (rightDirection)
        {
           changeImg(currenImg + 1);
        }
        else
        {
            changeImg(currenImg - 1);
        }
    }
   
    void changeImg(int _num)
    {
        if (_num < 0 || _num >= totalImg)
        {
            return;
        }
        currenImg = _num;
        moveContainer();
    }
	
	public void moveContainer()
    {
        GameObject chkImage = chkPoints[currenImg];
        float movePosX = chkImage.transform.localPosition.x;
        // Only the offset is stored here and nothing moves. For example, with currenImg 2 at local
        // x 12, posOX becomes posXcontainer minus 12.
        posOX = posXcontainer - movePosX;

    }
	
	public void moveContainerStayTouch(float posX)
    {
        GameObject chkImage = chkPoints[currenImg];
        float movePosX = posX - chkImage.transform.localPosition.x;
        // Example: a touch at x 10 while the current checkpoint sits at 6 places the container at
        // posXcontainer plus 4.
        contChkpoint.transform.position = new Vector3(posXcontainer + movePosX, contChkpoint.transform.position.y, contChkpoint.transform.position.z);
    }

    public void GetNearCheckPoint()
    {
        float posImgX = contChkpoint.transform.localPosition.x;
        float dir = Mathf.Sign(posImgX - posXcontainer),
        posToCenter = posImgX - posXcontainer,
        ajustPx = marginX*0.5f;
        
        for (int i = 0; i < totalImg; i++)
        {
            // The index changes only when the container is left of its start. With the container
            // moved 7 left and ajustPx 3, i = 1 matches because 3 < 7 < 9. At or right of the
            // start the index is kept.
            if (dir < 0 && (marginX * i - ajustPx) < (-1 * posToCenter) && (-1 * posToCenter) < (marginX * (i + 1) - ajustPx))
            {
                currenImg = i;
            }
        }
    }
	
	public int getCurrentImage()
    {
        return currenImg;
    }
	
	void OnGUI()
    {
    }
    public void ActivatePlane()
    {
        _LoadingPlane.SetActive(true);
    }
    public void VerifyLevelLight(){
        if (currenImg >= 0)
        {
            // The lights reflect currenImg at the time of the call.
            if (_checkBool[currenImg])
            {
                ActiveLevelLight();
            }
            else
            {
                DeactiveLevelLight();
            }
        }
    }

    void ActiveLevelLight()
    {
        // The active hover is left alone so the blink can keep toggling it. _stateHoverLight tells
        // the blink which hover object to drive.
        _activeLightLevel.SetActive(true);
        _stateHoverLight = true;
        _inactiveLightLevel.SetActive(false);
        _inactiveLightLevelHover.SetActive(false);
    }
    void DeactiveLevelLight()
    {
        _activeLightLevel.SetActive(false);
        _activeLightLevelHover.SetActive(false);
        _inactiveLightLevel.SetActive(true);
        _stateHoverLight = false;
    }
    void ActiveActualHoverLight()
    {
        // _activeHoverLight starts true and flips every call. A true call hides the hover and a
        // false call shows it, so the hover is on for 0.5 s and off for 0.5 s.
        if (_stateHoverLight)
        {
            if (_activeHoverLight)
            {
                _activeLightLevelHover.SetActive(false);
            }
            else
            {
                _activeLightLevelHover.SetActive(true);
            }
        }
        else
        {
            if (_activeHoverLight)
            {
                _inactiveLightLevelHover.SetActive(false);
            }
            else
            {
                _inactiveLightLevelHover.SetActive(true);
            }
        }
        _activeHoverLight = !_activeHoverLight;
    }
    public void DeactiveBackButton()
    {
        exit.SetActive(false);
    }
    public void VerifyOnBeganAnywhere()
    {
        // The first touch's screen position is tested against the button's screen rectangle. A hit
        // shows the pressed texture, then loads GameMenu.
        Rect exitRectBack = exit.GetComponent<GUITexture>().GetScreenRect();
        if (exitRectBack.Contains(Input.GetTouch(0).position))
        {
            exit.GetComponent<GUITexture>().texture = _skinBackButton.button.active.background;
            SceneManager.LoadScene("GameMenu");
        }
    }
    public void VerifyOnTouchEndedAnywhere()
    {
        // Any touch end restores the normal texture, whether or not the press was on the button.
        exit.GetComponent<GUITexture>().texture = _skinBackButton.button.normal.background;
    }
    // The touch is handed on to the checkpoint the carousel rests on, which selects it on a tap.
    public override void OnTouchBeganAnywhere()
    {
        // The back-button check comes first. LoadScene only takes effect at the end of the frame,
        // so the checkpoint still receives the touch.
        VerifyOnBeganAnywhere();
        chkPoints[currenImg].GetComponent<SelectLevelMenu>().OnTouchBegan();
    }
    public override void OnTouchMovedAnywhere()
    {
        chkPoints[currenImg].GetComponent<SelectLevelMenu>().OnTouchMoved();
    }
    public override void OnTouchEndedAnywhere()
    {
        VerifyOnTouchEndedAnywhere();
        chkPoints[currenImg].GetComponent<SelectLevelMenu>().OnTouchEnded();
    }
}
