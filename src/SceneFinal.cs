using UnityEngine;

/// <summary>
/// A cutscene driven by the CameraController general state. Each frame repeats the current state's
/// call until the controller moves on; this class never changes the state itself.
/// </summary>
public class SceneFinal : MonoBehaviour {

	private CameraController _cameraController; // Controlador de movimiento de cámara
	public GameObject _backgroundPlane; // Plane donde va a estar el Background
	public Texture2D[] _backgrounds; // Texturas que van en el fondo

	// --------- SONIDOS ---------

	public AudioClip[] _sounds;

	// --------- ZOOM INICIAL - ECUADOR ---------

	public GameObject _scene0initialPoint; // Lugar original
	public GameObject _scene0zoomPoint; // Hasta donde se llega
	public float _scene0durationZoom; // Duración en segundos del zoom

	// --------- TRÓPICOS ---------

	public GameObject[] _scene1Sprites; // Lugares en donde se van a mover los sprites
	public float _scene1durationFadeSprite; // Duracion en segundo del fadeSprite
	public GameObject[] _scene1finalPoint; // Lugares en donde se van a mover los sprites
	public float[] _scene1durationMovement; // Duración de movimiento
	public float _scene1resizeScale; // Tamaño al cual se llega
	public float _scene1durationResize; // Duración Resize
	public float [] _scene1durationFadeSprites; // Desactivar los sprites		

	//  ---------- LUCES ---------

	public GameObject[] _scene2Lights; // Array con las luces
	public GameObject _scene2zoomPoint;  // Hasta donde se llega el zoom
	public float _scene2durationZoom; // Duración del zoom

	//  ---------- CARTAS ---------

	public GameObject[] _scene3zoomPoint; // Array con lugares a los que se llega con el zoom
	public float [] _scene3durationZoom; // Duración del zoom

	//  ---------- RODAJE ---------

	public GameObject _scene4zoomPoint; // Final del zoom
	public float _scene4durationZoom; // Duracion del zoom

	//  ---------- PERSONAJES ---------

	public GameObject[] _scene5Sprites; // Sprites de las personas finales



	void Start(){
		// Obtenemos el controlador de cámara

		_cameraController = GetComponent<CameraController>();

		// Inicializamos la textura del background

		_cameraController.InitializeBackground(_backgroundPlane, _backgrounds);

		// Inicializamos Audios
		_cameraController.InitializeAudio(_sounds);

	}

		void Update(){


		// States above 26 match no case and do nothing.
		int scene = _cameraController.GetGeneralState();
		
		Debug.Log(scene);

		// Each scene follows one pattern: a (true, false, 3) fade, a background change, then a
		// (false, true, 5) fade before that scene's motion.
		switch(scene){ 
		
			case 0: // Lugar para la imagenes
				_cameraController.MoveCameraExactPosition(_scene0initialPoint);
				break;
				
			case 1: // Zoom inicial
				_cameraController.InitializeZoom(_scene0zoomPoint, _scene0durationZoom);
				break;
				
			case 2: // Fade del Canvas
				_cameraController.InitializeFadeCamera(true, false, 3f);
				break;
			
			case 3: // Cambiar a la textura 1 y movernos a la posición original
				_cameraController.ReturnCameraOrginalPosition();
				_cameraController.ChangeBackground();
				break;
		
			case 4:
				_cameraController.InitializeFadeCamera(false, true, 5f);
				break;

			case 5: // Movimiento de las sprites
				_cameraController.ActivateSprites(_scene1Sprites);
				_cameraController.ReduceAlphaSprite(_scene1Sprites);

				break;

			case 6:
				_cameraController.InitializeFadeCamera(false, true, 5f);
				break;


			case 7:
				_cameraController.InitializeFadeSprites(_scene1Sprites, _scene1durationFadeSprite, _scene1durationFadeSprites, false, true);
				break;
			case 8: // Movimiento
				// Needs _scene1finalPoint and _scene1durationMovement sized to match
				// _scene1Sprites. Its first entry is also passed separately.
				_cameraController.InitializeSpriteMovement(_scene1Sprites, _scene1finalPoint, _scene1durationMovement[0], _scene1durationMovement, true, false, false);
				_cameraController.InitializeResize(_scene1Sprites, _scene1resizeScale, _scene1durationResize);
				break;

			case 9:
				_cameraController.InitializeFadeCamera(true, false, 3f);
				break;
			case 10:// ------ LUCES ------
				
				_cameraController.ChangeBackground();
				// The tropic sprites are hidden together with the background change.
				_cameraController.DeactivateSprites(_scene1Sprites);
				break;

			case 11:
				_cameraController.InitializeFadeCamera(false, true, 5f);
				break;

			case 12:
				// The lights shown here are deactivated again in state 15.
				_cameraController.ActivateObjects(_scene2Lights);
				_cameraController.InitializeZoom(_scene2zoomPoint, _scene2durationZoom);
				break; 

			case 13:
				_cameraController.InitializeSenoidalMovement(270f, 1f, 1f);
				break;

			case 14:
				_cameraController.InitializeFadeCamera(true, false, 3f);
				break;

			case 15: // ------ CARTAS ------
				_cameraController.DeactivateObjects(_scene2Lights);
				
				_cameraController.ChangeBackground();

				break;

			case 16:
				// The camera jumps to the first card point before the fade, then zooms to points 1
				// and 2. Both card arrays need at least 3 entries.
				_cameraController.MoveCameraExactPosition(_scene3zoomPoint[0]);
				break;

			case 17:
				_cameraController.InitializeFadeCamera(false, true, 5f);
				break;

			
			case 18:
				_cameraController.InitializeZoom(_scene3zoomPoint[1], _scene3durationZoom[1]);
				break;

			case 19: 
				_cameraController.InitializeZoom(_scene3zoomPoint[2], _scene3durationZoom[2]);
				break;

			case 20:
				_cameraController.InitializeFadeCamera(true, false, 3f);
				break;

			case 21: // Rodaje  ---------------------------------------------
				
				_cameraController.ChangeBackground();
				break;

			case 22:
				_cameraController.InitializeFadeCamera(false, true, 5f);
				break;
			
			case 23:
				_cameraController.InitializeZoom(_scene4zoomPoint, _scene4durationZoom);
				break;

			case 24:
				_cameraController.InitializeFadeCamera(true, false, 3f);
				break;

			case 25: // Gente -------------------------------------------
				
				_cameraController.ChangeBackground();
				break;

			case 26:
				// Sprites are activated before the fade so they appear with it.
				_cameraController.ActivateSprites(_scene5Sprites);
				_cameraController.InitializeFadeCamera(false, true, 5f);
				break;

		
		}
	}
}
