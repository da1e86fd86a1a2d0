/*
 * Builds a pause menu from child GUITexture objects that Start creates and sizes to the screen,
 * and drives it through touch callbacks overridden from TouchLogicV2. The callbacks change only
 * state and button textures: _paused, _controlPaused, the ChangeMobileControl preference and the
 * pressed looks. Every frame, Update reads that state and shows either the gameplay controls or
 * one of two menu pages. The main page has continue, controls and exit; the controls page has the
 * image, change-control and back. pauseToggle freezes or resumes time and music and records the
 * state under "Pause".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pauser : TouchLogicV2 {

	public GUISkin _SeguirJugando;
	public GUISkin _Controles;
	public GUISkin _SalirMenu;
	public GUISkin _WinMenu;
	public Texture _pauseActive;
	public GUITexture _jumpButton;
	public GameObject _buttonHorizontal;
	public GameObject _buttonVertical;
	public GameObject _joystickHorizontal;
	public Texture2D descriptionImage;

	public GUISkin _skinMobileOption1;
	public GUISkin _skinMobileOption2;
	public GUISkin _skinBack;
	public Texture _textureOption1;
	public Texture _textureOption2;

	/// <summary>
	/// True while the game is paused; pauseToggle sets it, and Update uses it each frame to choose
	/// between the gameplay controls and the menu.
	/// </summary>
	[HideInInspector]
	public bool _paused = false;
	/// <summary>
	/// Selects the controls page while paused; Update clears it whenever the game is not paused, so
	/// each pause opens on the main page.
	/// </summary>
	[HideInInspector]
	public bool _controlPaused = false;

	/// <summary>
	/// Music volume of the main camera's AudioSource as read in Start, kept so pauseToggle can
	/// restore it after lowering it.
	/// </summary>
	private float _originalVolume;
	/// <summary>
	/// Texture the pause button had at start, put back when a touch ends or the game resumes, in
	/// place of _pauseActive.
	/// </summary>
	private Texture _pauseNormal;
	private AdMobScript _admob;
	private GUITexture myGUITexture;
	/// <summary>
	/// Menu elements that Start builds as children of this object; from then on, Update decides
	/// which of them are active.
	/// </summary>
	private GameObject cont, ctr, exit, win, img, changeControl, back;
	/// <summary>
	/// When true, Update skips base.Update().
	/// </summary>
	public bool disableTouches = false;

	void Awake(){
		// Guardar los valores originales
		myGUITexture = gameObject.GetComponent<GUITexture>();
	}

	// Use this for initialization
	void Start () {
		// Guardar los valores originales
		_originalVolume = Camera.main.GetComponent<AudioSource>().volume;

		_pauseNormal = GetComponent<GUITexture>().texture;

		//----------------------------------- Seguir Jugando -------------------------------------------------
		// Crear el objeto
		cont = new GameObject();
		cont.name = "Continue";
		// A zero scale leaves the GUITexture's on-screen size to the pixelInset set at the end of
		// Start; every element below follows the same pattern.
		cont.transform.localScale = Vector3.zero;
		cont.AddComponent<GUITexture>();
		cont.GetComponent<GUITexture>().texture = _SeguirJugando.button.normal.background;

		// Añadirlo como hijo de Pause Button
		cont.transform.parent = gameObject.transform;
		// Stays hidden until Update activates it on the main menu page.
		cont.gameObject.SetActive(false);

		//----------------------------------- Controles -------------------------------------------------

		// Crear el objeto de control
		ctr = new GameObject();
		ctr.name = "Control";
		ctr.transform.localScale = Vector3.zero;
		ctr.AddComponent<GUITexture>();
		ctr.GetComponent<GUITexture>().texture = _Controles.button.normal.background;

		// Añadirlo como hijo de Pause Button
		ctr.transform.parent = gameObject.transform;
		ctr.gameObject.SetActive(false);

		//----------------------------------- Salir -------------------------------------------------

		// Crear el boton de salir del nivel
		exit = new GameObject();
		exit.name = "Exit";
		exit.transform.localScale = Vector3.zero;
		exit.AddComponent<GUITexture>();
		exit.GetComponent<GUITexture>().texture = _SalirMenu.button.normal.background;

		// Añadirlo como hijo de Pause Button
		exit.transform.parent = gameObject.transform;
		exit.gameObject.SetActive(false);

		//----------------------------------- Ventana de pausa -------------------------------------------------

		// Crear la ventana de pausa
		win = new GameObject();
		win.name = "Window";
		win.transform.localScale = Vector3.zero;
		win.AddComponent<GUITexture>();
		win.GetComponent<GUITexture>().texture = _WinMenu.window.normal.background;

		// Añadirlo como hijo de Pause Button
		win.transform.parent = gameObject.transform;
		// Unlike the other elements, the window gets an explicit local position of (0,0,-0.1)
		// under this object.
		win.transform.localPosition = new Vector3(0,0,-0.1f);
		win.gameObject.SetActive(false);

		//----------------------------------- Img Control -------------------------------------------------

		// Crear la imagen de control
		img = new GameObject();
		img.name = "Image";
		img.transform.localScale = Vector3.zero;
		img.AddComponent<GUITexture>();
		// Provisional texture; the preference check below replaces it.
		img.GetComponent<GUITexture>().texture = _textureOption1;

		// Añadirlo como hijo de Pause Button
		img.transform.parent = gameObject.transform;
		img.gameObject.SetActive(false);

		//----------------------------------- Change Control -------------------------------------------------

		// Crear el boton de cambiar control
		changeControl = new GameObject();
		changeControl.name = "ChangeControl";
		changeControl.transform.localScale = Vector3.zero;
		changeControl.AddComponent<GUITexture>();
		// The stored control scheme picks both the preview image and the change-control button
		// face: true gives option 2, and false or no stored value gives option 1.
		if (PlayerPrefsX.GetBool("ChangeMobileControl", false)) {
			img.GetComponent<GUITexture>().texture = _textureOption2;
			changeControl.GetComponent<GUITexture>().texture = _skinMobileOption2.button.normal.background;
		} else {
			img.GetComponent<GUITexture>().texture = _textureOption1;
			changeControl.GetComponent<GUITexture>().texture = _skinMobileOption1.button.normal.background;
		}


		// Añadirlo como hijo de Pause Button
		changeControl.transform.parent = gameObject.transform;
		changeControl.gameObject.SetActive(false);

		//----------------------------------- Back -------------------------------------------------

		// Crear el boton de volver
		back = new GameObject();
		back.name = "Back";
		back.transform.localScale = Vector3.zero;
		back.AddComponent<GUITexture>();
		back.GetComponent<GUITexture>().texture = _skinBack.button.normal.background;

		// Añadirlo como hijo de Pause Button
		back.transform.parent = gameObject.transform;
		back.gameObject.SetActive(false);


		// Index 0 is this pause button's own texture and 1 to 7 are the children in creation
		// order; each texture size read here is fitted to the screen below.
		int[] imgHeights = new int[8];
		int[] imgWidths = new int[8];
		float[] aspects = new float[8];
		float[] texHeights = new float[8];
		float[] texWidths = new float[8];

		// Texture
		imgHeights[0] = GetComponent<GUITexture>().texture.height;
		imgWidths[0] = GetComponent<GUITexture>().texture.width;

		// Continue Button
		imgHeights[1] = cont.GetComponent<GUITexture>().texture.height;
		imgWidths[1] = cont.GetComponent<GUITexture>().texture.width;

		// Control Button
		imgHeights[2] = ctr.GetComponent<GUITexture>().texture.height;
		imgWidths[2] = ctr.GetComponent<GUITexture>().texture.width;

		// Exit Button
		imgHeights[3] = exit.GetComponent<GUITexture>().texture.height;
		imgWidths[3] = exit.GetComponent<GUITexture>().texture.width;

		// Window 1 Button
		imgHeights[4] = win.GetComponent<GUITexture>().texture.height;
		imgWidths[4] = win.GetComponent<GUITexture>().texture.width;

		// Image Control
		imgHeights[5] = img.GetComponent<GUITexture>().texture.height;
		imgWidths[5] = img.GetComponent<GUITexture>().texture.width;

		// Change Control
		imgHeights[6] = changeControl.GetComponent<GUITexture>().texture.height;
		imgWidths[6] = changeControl.GetComponent<GUITexture>().texture.width;

		// Back
		imgHeights[7] = back.GetComponent<GUITexture>().texture.height;
		imgWidths[7] = back.GetComponent<GUITexture>().texture.width;

		int verticalPixels = Screen.height;
		int horizontalPixels = Screen.width;
		float aspect = (float)horizontalPixels/verticalPixels;

		// Resolucion del dispositivo
		for (int i = 0; i < imgHeights.Length; i++) {
			// Fits each texture to the screen while keeping its proportions. For example, on
			// 1920x1080 (aspect 1.78) a 512x256 texture (aspect 2) is wider than the screen, so it
			// gets width 1920 and height 960, and a 256x256 texture gets 1080x1080. If that
			// 512x256 texture were the pause button, it would be drawn at a quarter of that size,
			// 480x240, at 1% of screen width and 65% of screen height.
			aspects[i] = (float)imgWidths[i]/imgHeights[i];

			if(aspects[i] <= aspect){
				texHeights[i] = verticalPixels;
				texWidths[i] = texHeights[i] * aspects[i];
			} else {
				texWidths[i] = horizontalPixels;
				texHeights[i] = texWidths[i] / aspects[i];
			}
		}

		// Pause Button
		myGUITexture.pixelInset = new Rect((horizontalPixels*0.01f),verticalPixels * 0.65f, texWidths[0] * 0.25f, texHeights[0] * 0.25f );

		// All buttons
		cont.GetComponent<GUITexture>().pixelInset = new Rect((horizontalPixels - (texWidths[1] * 0.39f)) * 0.5f - (texWidths[1] * 0.39f) ,verticalPixels * 0.3f, texWidths[1] * 0.39f, texHeights[1] * 0.4f );
		// The three buttons share a row at 30% of screen height. Each button's width w is 0.39 of
		// its fitted width; ctr is centered at (W - w)/2, cont sits one w to its left and exit one
		// w to its right.
		ctr.GetComponent<GUITexture>().pixelInset = new Rect((horizontalPixels - (texWidths[2] * 0.39f)) * 0.5f ,verticalPixels * 0.3f, texWidths[2] * 0.39f, texHeights[2] * 0.4f );
		exit.GetComponent<GUITexture>().pixelInset = new Rect((horizontalPixels - (texWidths[3] * 0.39f)) * 0.5f + (texWidths[3] * 0.39f) ,verticalPixels * 0.3f, texWidths[3] * 0.39f, texHeights[3] * 0.4f );

		// The window is 1.5 times its fitted width, centered, starting at 10% of screen height;
		// img is centered the same way at 1.57 times.
		win.GetComponent<GUITexture>().pixelInset = new Rect((horizontalPixels - (texWidths[4] * 1.5f)) * 0.5f ,verticalPixels * 0.1f, texWidths[4] * 1.5f, texHeights[4] * 0.8f );
		img.GetComponent<GUITexture>().pixelInset = new Rect((horizontalPixels - (texWidths[5] * 1.57f)) * 0.5f ,verticalPixels * 0.1f, texWidths[5] * 1.57f, texHeights[5] * 0.75f );
		// changeControl and back are 0.2 of their fitted size, placed one width left and one width
		// right of center at 10% of screen height.
		changeControl.GetComponent<GUITexture>().pixelInset = new Rect((horizontalPixels - (texWidths[6] * 0.2f)) * 0.5f - (texWidths[6] * 0.2f) ,verticalPixels * 0.1f, texWidths[6] * 0.2f, texHeights[6] * 0.2f );
		back.GetComponent<GUITexture>().pixelInset = new Rect((horizontalPixels - (texWidths[7] * 0.2f)) * 0.5f + (texWidths[7] * 0.2f),verticalPixels * 0.1f, texWidths[7] * 0.2f, texHeights[7] * 0.2f );

		// Cargar la logica
		_admob = Camera.main.GetComponent<AdMobScript>();
	}

	public override void Update(){

		// While paused, the gameplay controls are hidden every frame and _controlPaused selects
		// which menu page is shown; the window stays visible on both pages.
		if(_paused){

			_buttonHorizontal.SetActive(false);
			_joystickHorizontal.SetActive(false);
			_jumpButton.gameObject.SetActive(false);
			_buttonVertical.SetActive(false);

			if(!_controlPaused){
				// Habilitar los botones para volver a jugar y salir del juego
				cont.gameObject.SetActive(true);
				ctr.gameObject.SetActive(true);
				exit.gameObject.SetActive(true);
				img.gameObject.SetActive(false);
				changeControl.gameObject.SetActive(false);
				back.gameObject.SetActive(false);
			}
			else{
				cont.gameObject.SetActive(false);
				ctr.gameObject.SetActive(false);
				exit.gameObject.SetActive(false);
				img.gameObject.SetActive(true);
				changeControl.gameObject.SetActive(true);
				back.gameObject.SetActive(true);
			}

			win.gameObject.SetActive(true);

		}
		else{

			// While playing, the saved preference chooses between the horizontal buttons (true)
			// and the joystick (false).
			if(PlayerPrefsX.GetBool("ChangeMobileControl", false)) {
				_buttonHorizontal.SetActive(true);
				_joystickHorizontal.SetActive(false);
			}
			else{
				_buttonHorizontal.SetActive(false);
					_joystickHorizontal.SetActive(true);
			}	
			
			// Comprobar burbuja
			if(!PlayerController._bubble){
				// When PlayerController._bubble is false the jump button is shown; when it is
				// true, the vertical buttons replace it.
				_jumpButton.gameObject.SetActive(true);
				_buttonVertical.SetActive(false);
			}
			else{
				_jumpButton.gameObject.SetActive(false);
				_buttonVertical.SetActive(true);
			}

			// Comprobar Ventana de pausa
			win.gameObject.SetActive(false);

			// Comprobar Controles
			_controlPaused = false;

			// Comprobar Botones
			cont.gameObject.SetActive(false);
			ctr.gameObject.SetActive(false);
			exit.gameObject.SetActive(false);
			img.gameObject.SetActive(false);
			changeControl.gameObject.SetActive(false);
			back.gameObject.SetActive(false);

		}



		// Touch (busca efecto de pulsacion en boton para deshabilitar touches - no puede moverse)
		if(!disableTouches){
			// Base touch handling runs only when disableTouches is false, after this frame's
			// visibility has been set above.
			base.Update();
		}

	}

	// PAUSA DEL JUEGO
	void pauseToggle(bool pause)
	{
		// A timeScale of 0 stops time-scaled updates, and the music drops to a quarter of the
		// level saved in Start, so 0.8 becomes 0.2. Resuming sets timeScale to 1 and restores that
		// saved level.
		_paused = pause;
		if (_paused) {
			// Pausar el juego
			Time.timeScale = 0;

			// Bajar volumen de la música
			Camera.main.GetComponent<AudioSource>().volume = _originalVolume / 4;

			// Guardar en PlayerPrefs
			PlayerPrefsX.SetBool("Pause", true);
		} else {
			// Continuar Juego
			Time.timeScale = 1;

			// Recuperar el volumen de la música
			Camera.main.GetComponent<AudioSource>().volume = _originalVolume;

			// Guardar en PlayerPrefs
			PlayerPrefsX.SetBool("Pause", false);
		}
	}

	/// <summary>
	/// Shows the pressed pause-button texture only while playing; OnTouchEndedAnywhere puts
	/// _pauseNormal back.
	/// </summary>
	public override void OnTouchBegan () {

		if(!_paused)
			GetComponent<GUITexture>().texture = _pauseActive;

	}

	/// <summary>
	/// Releasing on the pause button opens the menu; while paused, this does nothing.
	/// </summary>
	public override void OnTouchEnded () {
		// Llamar a la función de la pausa

		if(!_paused){
			pauseHandled();
		}
	}

	public override void OnTouchBeganAnywhere () {
		// Llamar a la función de la pausa 
		if(_paused)
		{	
			// Comprobador de controles o de sonido pulsado
			if(!_controlPaused){
				// Each check hit-tests the first touch against one element's screen rectangle.
				// Only the current page's elements are tested, and because the checks are not
				// chained with else, more than one can run in a call.
				if(cont.GetComponent<GUITexture>().GetScreenRect().Contains(Input.touches[0].position)){
					cont.GetComponent<GUITexture>().texture = _SeguirJugando.button.active.background;
					// Resuming restores the jump button texture, shows the pause button again
					// (pauseHandled hid it) and unpauses; Update then hides the menu on the next
					// frame.
					resetTextureButton();
					GetComponent<GUITexture>().texture = _pauseNormal;
					gameObject.GetComponent<GUITexture>().enabled = true;
					pauseToggle(false);
				}

				if(ctr.GetComponent<GUITexture>().GetScreenRect().Contains(Input.touches[0].position)){
					ctr.GetComponent<GUITexture>().texture = _Controles.button.active.background;
					// Only the flag changes here; on the next frame, Update swaps the visible
					// elements to the controls page.
					_controlPaused = true;
				}

				if(exit.GetComponent<GUITexture>().GetScreenRect().Contains(Input.touches[0].position)){
					exit.GetComponent<GUITexture>().texture = _SalirMenu.button.active.background;
					// The banner is hidden through the AdMobScript component that Start found on
					// the main camera.
					_admob.HideBanner();
					// Loading the menu scene does not reset Time.timeScale, so the game is unpaused first.
					pauseToggle(false);
					SceneManager.LoadScene("FullMenu");
				}
			}
			else{
				if(changeControl.GetComponent<GUITexture>().GetScreenRect().Contains(Input.touches[0].position)){
					// Flips the stored preference and shows the pressed face of the option that
					// was displayed before the flip; on release, OnTouchEndedAnywhere shows the
					// new option's image and button.
					if(!PlayerPrefsX.GetBool("ChangeMobileControl", false)) {
						PlayerPrefsX.SetBool("ChangeMobileControl", true);
						changeControl.GetComponent<GUITexture>().texture = _skinMobileOption1.button.active.background;
					}
					else{
						PlayerPrefsX.SetBool("ChangeMobileControl", false);
						changeControl.GetComponent<GUITexture>().texture = _skinMobileOption2.button.active.background;
					}
				}

				if(back.GetComponent<GUITexture>().GetScreenRect().Contains(Input.touches[0].position)){
					back.GetComponent<GUITexture>().texture = _skinBack.button.active.background;
					// Clearing the flag returns the menu to the main page on the next Update.
					_controlPaused = false;
				}
			}
		}

	}

	public override void OnTouchEndedAnywhere () {
		// Llamar a la función de la pausa 
		if(!_paused)
			GetComponent<GUITexture>().texture = _pauseNormal;

		// On any release, each button returns to its normal face, undoing the pressed textures set
		// in OnTouchBeganAnywhere.
		cont.GetComponent<GUITexture>().texture = _SeguirJugando.button.normal.background;
		ctr.GetComponent<GUITexture>().texture = _Controles.button.normal.background;
		exit.GetComponent<GUITexture>().texture = _SalirMenu.button.normal.background;

		// img and changeControl are refreshed from the preference only on the controls page, where
		// a changed preference takes visible effect.
		if(_controlPaused) {
			if(!PlayerPrefsX.GetBool("ChangeMobileControl", false)) {
				img.GetComponent<GUITexture>().texture = _textureOption1;
				changeControl.GetComponent<GUITexture>().texture = _skinMobileOption1.button.normal.background;
			}
			else {
				img.GetComponent<GUITexture>().texture = _textureOption2;
				changeControl.GetComponent<GUITexture>().texture = _skinMobileOption2.button.normal.background;
			}
				
		}
		back.GetComponent<GUITexture>().texture = _skinBack.button.normal.background;
	}

	void pauseHandled(){
		if(!_paused){
			// Hides the pause button while the menu is up; the Continue branch enables it again.
			gameObject.GetComponent<GUITexture>().enabled = false;
			pauseToggle(true);
		}
	}

	void resetTextureButton() {
		// Sets the jump button back to the _normalButton texture of its TouchJump component.
		_jumpButton.GetComponent<GUITexture>().texture = _jumpButton.GetComponent<TouchJump>()._normalButton;
	}
}
