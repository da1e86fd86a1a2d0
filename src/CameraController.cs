/*
 * Runs a scripted sequence of camera, overlay, sprite, background and audio effects. Callers start
 * an effect through an Initialize method, which sets a state flag and its parameters, and Update
 * then advances every active flag each frame. Timed effects compute progress as elapsed time since
 * _startTime divided by their duration, clamped to 0..1. Most of them, on finishing, clear their
 * flag, reset _startTime and increment _generalState. Callers poll GetGeneralState to learn that a
 * step ended and start the next one. _startTime is one clock shared by all effects, so effects
 * that run together share a time base.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraController : MonoBehaviour {

	/// <summary>
	/// Counts finished steps and instant actions; it only ever increases, and GetGeneralState
	/// exposes it.
	/// </summary>
	int _generalState = 0;
	/// <summary>
	/// Index into _sounds; ChangeTrack advances it, and it stops at the last clip.
	/// </summary>
	int _musicSelector = 0;
	public AudioClip[] _sounds;

	/// <summary>
	/// Shared start time for every timed effect. Each finishing effect resets it, so the next step
	/// starts at zero progress. If two effects run at once, the first to finish resets it for the
	/// other.
	/// </summary>
	float _startTime;

	//Camera Movement
	Vector3 _originalPosition;
	/// <summary>
	/// Start point of camera lerps. It is set to the destination when a move or zoom ends, so
	/// chained moves begin where the last one ended, even if the camera stopped short.
	/// </summary>
	Vector3 _temportalPosition;
	bool _movementState = false;
	public GameObject _finalPoint;
	public float _durationMovement = 1;

	//Fade
	bool _fadeInState = false;
	bool _fadeOutState = false;
	public float _durationFade = 1;

	//Zoom
	bool _zoomtState = false;
	public GameObject _zoomPoint;
	public float _durationZoom = 1;

	//Zoom Orthographic
	bool _zoomtStateOrthographic = false;
	public GameObject _zoomPointOrthographic;
	public float _scaleOrthographic;
	public float _durationZoomOrthographic = 1;
	public float _initialScaleOrthographic;

	//Moving Sprites
	bool _moveSpritesState = false;
	bool _moveSpritesStateSecuencial = false;
	bool _moveSpritesStateSecuencialVariable = false;
	public GameObject[] _sprites;
	/// <summary>
	/// Filled with the same GameObjects as _sprites, so a lerp "from" here starts at the sprite's
	/// current position.
	/// </summary>
	GameObject[] _originalPositionsSprites;
	public GameObject[] _finalPointsSprites;
	int[] _orden;
	/// <summary>
	/// Recounted from zero every frame: the number of sprites already within 0.5 of their targets.
	/// </summary>
	int _contSprite = 0;
	/// <summary>
	/// Current sprite in the sequential modes; kept across frames, and the sequence ends when it
	/// equals _sprites.Length.
	/// </summary>
	int _indexSprite = 0;
	public float _durationSprite = 1;
	public float[] _durationSprites;

	//Fade Sprites
	bool _fadeInSpritesState = false;
	bool _fadeOutSpritesState = false;
	public GameObject[] _fadeSprites;
	/// <summary>
	/// Colours captured in InitializeFadeSprites; every sprite fade interpolates from these.
	/// </summary>
	Color[] _initialColorSprites;
	int _contFadeSprite = 0;
	public float _durationFadeSprite = 1;
	public float[] _durationFadeSprites;

	//Senoidal Movement
	bool _senoidalMovementState = false;
	public float _angle = 360;
	public float _senoidalSpeed = 1;
	public float _senoidalScale = 1;

	//Resize
	bool _resizeState = false;
	public GameObject[] _resizeSprites;
	int _contResize = 0;
	public float _resizeScale = 1;
	public float _durationResize = 1;
	/// <summary>
	/// Resize direction: true grows towards _resizeScale, false shrinks.
	/// </summary>
	bool _upScale;

	//Background
	public GameObject _backgroundPlane;
	public Texture2D[] _backgrounds; 
	/// <summary>
	/// Index of the texture shown on _backgroundPlane; it stops at the last texture.
	/// </summary>
	int _backgroundCount = 0;

	void Start ()
	{
		// Remembered as the home position for ReturnCameraOrginalPosition and as the centre of the
		// sine sweep.
		_originalPosition = Camera.main.transform.position;
		_temportalPosition = Camera.main.transform.position;
		
		_startTime = Time.time;
		
		// Stretches the GUITexture over the whole screen and makes it fully transparent black, so
		// it can act as a fade curtain.
		Rect r = new Rect (0, 0, Screen.width, Screen.height);
		GetComponent<GUITexture> ().pixelInset = r;

		GetComponent<GUITexture> ().color = new Color (0, 0, 0, 0);

		_initialScaleOrthographic = Camera.main.orthographicSize;
	}

	/// <summary>
	/// Checks every flag each frame in a fixed order; several effects can be active together.
	/// </summary>
	void Update () 
	{
		if(_movementState == true)
		{
			MoveCamera(_durationMovement);
		}

		if(_fadeInState == true)
		{
			FadeIn(0, 1, _durationFade);
		}

		if(_fadeOutState == true)
		{
			FadeOut(1, 0, _durationFade);
		}

		if(_zoomtState == true)
		{
			Zoom(_durationZoom);
		}

		if(_zoomtStateOrthographic == true)
		{
			ZoomOrthographic(_durationZoomOrthographic, _scaleOrthographic);
		}

		if(_moveSpritesState == true)
		{
			MoveSpritesSameTime(_durationSprite);
		}

		if(_moveSpritesStateSecuencial == true)
		{
			MoveSpritesSecuence(_durationSprite);
		}

		if(_moveSpritesStateSecuencialVariable == true)
		{
			MoveSpritesSecuenceVariable(_durationSprites);
		}

		if(_fadeInSpritesState == true)
		{
			FadeInSprite(_durationFadeSprite);
		}

		if(_fadeOutSpritesState == true)
		{
			FadeOutSprite(_durationFadeSprite);
		}

		if(_senoidalMovementState == true)
		{
			SenoidalMovementCamera(_angle);
		}

		if(_resizeState == true)
		{
			ResizeSprites(_durationResize);
		}
	}

	//generalStateManager
	void UpdateGeneralState()
	{
		// Callers compare this counter against expected values to know when to start the next
		// step.
		_generalState++;
	}

	//Camera Movement
	void MoveCamera(float duration)
	{
		// The move ends once within 0.5 units of the target. With progress clamped at 1 the lerp
		// reaches the target at the full duration. For example, a move from x=0 to x=10 over 2 s
		// passes x=5 at 1 s and ends at about 1.9 s, when x reaches 9.5.
		if(Vector3.Distance(Camera.main.transform.position, _finalPoint.transform.position) > 0.5)
		{
			float timeSinceStarted = Time.time - _startTime;
			float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0, 1);
			
			Camera.main.transform.position = Vector3.Lerp(_temportalPosition, _finalPoint.transform.position, percentageComplete);
		}
		else
		{
			_movementState = false;
			// Only the stored start snaps to the target; the camera itself stays where the last
			// lerp put it, up to 0.5 units away.
			_temportalPosition = _finalPoint.transform.position;
			_startTime = Time.time;
			UpdateGeneralState();
		}
	}

	public void MoveCameraExactPosition(GameObject finalPoint)
	{
		// An instant jump that still counts as a finished step.
		Camera.main.transform.position = finalPoint.transform.position;
		_temportalPosition = Camera.main.transform.position;
		UpdateGeneralState();
	}

	//Camera
	public void ReturnCameraOrginalPosition()
	{
		// Does not touch _generalState, so no step is counted.
		Camera.main.transform.position = _originalPosition;
		_temportalPosition = Camera.main.transform.position;
	}
	
	//Fade
	void FadeIn(float start, float end, float duration)
	{
		// Ends on the frame after alpha reaches end. Because progress clamps at 1, alpha is
		// exactly end once duration has passed.
		if(GetComponent<GUITexture>().color.a < end)
		{
			float timeSinceStarted = Time.time - _startTime;
			float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0, 1);
			
			GetComponent<GUITexture>().color = new Color(0, 0, 0, Mathf.Lerp (start, end, percentageComplete));
		}
		else
		{
			_fadeInState = false;
			_startTime = Time.time;
			UpdateGeneralState();
		}
	}

	void FadeOut(float start, float end, float duration)
	{
		// The second clause lets a fade-out start when the overlay is fully clear. With alpha 0
		// and end 0, the first clause alone would end at once. Instead the first frame sets alpha
		// to about Lerp(1, 0, tiny), near 1, and the overlay then fades from black until it is
		// within 0.01 of end.
		if(GetComponent<GUITexture>().color.a - end > 0.01 || (GetComponent<GUITexture>().color.a == 0 && Time.time - _startTime < duration))
		{
			float timeSinceStarted = Time.time - _startTime;
			float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0, 1);
			
			GetComponent<GUITexture>().color = new Color(0, 0, 0, Mathf.Lerp (start, end, percentageComplete));
		}
		else
		{
			_fadeOutState = false;
			_startTime = Time.time;
			UpdateGeneralState();
		}
	}
		
	//Zoom
	void Zoom(float duration)
	{
		// Moves the camera position towards _zoomPoint, using the same 0.5-unit test and lerp as
		// MoveCamera; the field of view is not changed.
		if(Vector3.Distance(Camera.main.transform.position, _zoomPoint.transform.position) > 0.5)
		{
			float timeSinceStarted = Time.time - _startTime;
			float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0, 1);
			
			Camera.main.transform.position = Vector3.Lerp(_temportalPosition, _zoomPoint.transform.position, percentageComplete);
		}
		else
		{
			_zoomtState = false;
			_temportalPosition = _zoomPoint.transform.position;
			_startTime = Time.time;
			UpdateGeneralState();
		}
	}

	//Zoom Orthographic
	void ZoomOrthographic(float duration, float scale)
	{
		if(Vector3.Distance(Camera.main.transform.position, _zoomPoint.transform.position) > 0.5)
		{
			float timeSinceStarted = Time.time - _startTime;
			float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0, 1);
			
			Camera.main.transform.position = Vector3.Lerp(_temportalPosition, _zoomPoint.transform.position, percentageComplete);
		}
		else
		{
			_zoomtState = false;
			_temportalPosition = _zoomPoint.transform.position;
			_startTime = Time.time;
			UpdateGeneralState();
		}
	}

	//Sprites
	void MoveSpritesSameTime(float duration)
	{
		// Every sprite uses one shared progress value. The step ends only when a frame finds all
		// of them within 0.5 of their targets; an empty array ends it on the first frame.
		float timeSinceStarted = Time.time - _startTime;
		float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0, 1);

		_contSprite = 0;
		for(int i=0; i<_sprites.Length; i++)
		{
			if(Vector3.Distance(_sprites[i].transform.position, _finalPointsSprites[i].transform.position) > 0.5)
			{
				// The start is the sprite's current position, so each frame covers the fraction p
				// of the remaining gap. At p=0.25 a sprite 8 units away moves 2 units, and at p=1
				// it lands on the target.
				_sprites[i].transform.position = Vector3.Lerp(_originalPositionsSprites[i].transform.position, _finalPointsSprites[i].transform.position, percentageComplete);
			}
			else
			{
				_contSprite++;
			}
		}

		if(_contSprite == _sprites.Length)
		{
			_contSprite = 0;
			_moveSpritesState = false;
			_startTime = Time.time;
			UpdateGeneralState();
		}
	}

	/// <summary>
	/// Moves one sprite at a time. The clock is not reset between sprites, so once duration has
	/// passed, p is 1 and each later sprite reaches its target on its first frame. The frame that
	/// finds a sprite arrived only advances the index.
	/// </summary>
	void MoveSpritesSecuence(float duration)
	{
		float timeSinceStarted = Time.time - _startTime;
		float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0, 1);

		if(Vector3.Distance(_sprites[_indexSprite].transform.position, _finalPointsSprites[_indexSprite].transform.position) > 0.5)
		{
			_sprites[_indexSprite].transform.position = Vector3.Lerp(_originalPositionsSprites[_indexSprite].transform.position, _finalPointsSprites[_indexSprite].transform.position, percentageComplete);
		}
		else
		{
			_indexSprite++;
		}

		if(_indexSprite == _sprites.Length)
		{
			_moveSpritesStateSecuencial = false;
			_startTime = Time.time;
			UpdateGeneralState();
		}
	}

	/// <summary>
	/// The duration for each sprite is duration[_indexSprite], so the array needs an entry for
	/// every sprite index.
	/// </summary>
	void MoveSpritesSecuenceVariable(float[] duration)
	{
		float timeSinceStarted = Time.time - _startTime;
		float percentageComplete = Mathf.Clamp(timeSinceStarted / duration[_indexSprite], 0, 1);
		
		if(Vector3.Distance(_sprites[_indexSprite].transform.position, _finalPointsSprites[_indexSprite].transform.position) > 0.5)
		{
			_sprites[_indexSprite].transform.position = Vector3.Lerp(_originalPositionsSprites[_indexSprite].transform.position, _finalPointsSprites[_indexSprite].transform.position, percentageComplete);
		}
		else
		{
			_indexSprite++;
		}

		if(_indexSprite == _sprites.Length)
		{
			_moveSpritesStateSecuencialVariable = false;
			_startTime = Time.time;
			UpdateGeneralState();
		}
	}

	/// <summary>
	/// Lerps each material from its captured colour to the same RGB with alpha 0, making the
	/// sprites transparent. A sprite counts as done at alpha exactly 0, reached at p=1. From alpha
	/// 1 over 2 s, alpha is 0.75 at 0.5 s.
	/// </summary>
	void FadeInSprite(float duration)
	{
		float timeSinceStarted = Time.time - _startTime;
		float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0, 1);

		_contFadeSprite = 0;
		for(int i=0; i<_fadeSprites.Length; i++)
		{
			if(_fadeSprites[i].GetComponent<Renderer>().material.color.a > 0)
			{
				float red = _fadeSprites[i].GetComponent<Renderer>().material.color.r;
				float green =  _fadeSprites[i].GetComponent<Renderer>().material.color.g;
				float blue =  _fadeSprites[i].GetComponent<Renderer>().material.color.b;
				float alpha = 0;
				Color targetColor = new Color(red,green,blue,alpha);
				
				_fadeSprites[i].GetComponent<Renderer>().material.color = Color.Lerp(_initialColorSprites[i], targetColor, percentageComplete);
			}
			else
			{
				_contFadeSprite++;
			}
		}

		if(_contFadeSprite == _fadeSprites.Length)
		{
			_contFadeSprite = 0;
			_fadeInSpritesState = false;
			_startTime = Time.time;
			UpdateGeneralState();
		}
	}

	/// <summary>
	/// The mirror of FadeInSprite: raises alpha towards 1, and a sprite is done once alpha is at
	/// least 1.
	/// </summary>
	void FadeOutSprite(float duration)
	{
		float timeSinceStarted = Time.time - _startTime;
		float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0, 1);
		
		_contFadeSprite = 0;
		for(int i=0; i<_fadeSprites.Length; i++)
		{
			if(_fadeSprites[i].GetComponent<Renderer>().material.color.a < 1)
			{
				float red = _fadeSprites[i].GetComponent<Renderer>().material.color.r;
				float green =  _fadeSprites[i].GetComponent<Renderer>().material.color.g;
				float blue =  _fadeSprites[i].GetComponent<Renderer>().material.color.b;
				float alpha = 1;
				Color targetColor = new Color(red, green, blue, alpha);
				
				_fadeSprites[i].GetComponent<Renderer>().material.color = Color.Lerp(_initialColorSprites[i], targetColor, percentageComplete);
				
			}
			else
			{
				_contFadeSprite++;
			}
		}
		
		if(_contFadeSprite == _fadeSprites.Length)
		{
			_contFadeSprite = 0;
			_fadeOutSpritesState = false;
			_startTime = Time.time;
			UpdateGeneralState();
		}
	}

	//Senoidal Movement
	void SenoidalMovementCamera(float angle)
	{
		// The elapsed time times speed is the sine phase in radians. x swings around the Start x
		// by _senoidalScale while y and z are kept. With speed 1 and angle 360, the phase reaches
		// 360 degrees after 2π ≈ 6.28 s, one full swing back to centre.
		float sinceStarted = (Time.time - _startTime)*_senoidalSpeed;

		Camera.main.transform.position = new Vector3(_originalPosition.x + Mathf.Sin(sinceStarted) * _senoidalScale, Camera.main.transform.position.y, Camera.main.transform.position.z);

		float grades = sinceStarted*180/Mathf.PI;

		if(grades >= angle)
		{
			_senoidalMovementState = false;
			_startTime = Time.time;
			UpdateGeneralState();
		}
	}

	/// <summary>
	/// Direction comes from _upScale, which is set from the first sprite in InitializeResize. A
	/// sprite counts as done once it reaches or passes _resizeScale in that direction. A resize runs
	/// beside a sprite move, so it leaves the clock and the state to the move, which ends the step.
	/// </summary>
	void ResizeSprites(float duration)
	{
		float timeSinceStarted = Time.time - _startTime;
		float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0, 1);

		_contResize = 0;
		for(int i=0; i<_resizeSprites.Length; i++)
		{
			// Only x and y are scaled, each lerped from its current value, so every frame closes
			// fraction p of the remaining gap; z is untouched.
			if(((_resizeSprites[i].transform.localScale.x < _resizeScale) && _upScale) || ((_resizeSprites[i].transform.localScale.x > _resizeScale) && !_upScale))
			{
				float scaleX = _resizeSprites[i].transform.localScale.x;
				float scaleY = _resizeSprites[i].transform.localScale.y;
				float scaleZ = _resizeSprites[i].transform.localScale.z;

				_resizeSprites[i].transform.localScale = new Vector3(Mathf.Lerp(scaleX, _resizeScale, percentageComplete), Mathf.Lerp(scaleY, _resizeScale, percentageComplete), scaleZ);
			}
			else
			{
				_contResize++;
			}
		}
		
		if(_contResize == _resizeSprites.Length)
		{
			_resizeState = false;
		}
	}

	//Change Background
	public void ChangeBackground()
	{
		// With 3 textures, repeated calls show indexes 1, 2, 2, …; every call also counts a step.
		if(_backgroundCount < _backgrounds.Length-1)
		{
			_backgroundCount++;
		}

		_backgroundPlane.transform.GetComponent<Renderer>().material.SetTexture("_MainTex", _backgrounds[_backgroundCount]);
		UpdateGeneralState();
	}
	
	
	//Initializers
	//Camera
	public void InitializeCameraMovement(GameObject finalPoint, float durationMovement)
	{
		// Progress is measured from the last reset of _startTime (the end of the previous timed
		// step, or Start), not from this call.
		_movementState = true;
		_finalPoint = finalPoint;	
		_durationMovement = durationMovement;
	}

	/// <summary>
	/// Both flags may be true; FadeIn then FadeOut would run on the same overlay in the same frame.
	/// </summary>
	public void InitializeFadeCamera(bool fadeInState, bool fadeOutState, float durationFade)
	{
		_fadeInState = fadeInState;
		_fadeOutState = fadeOutState;
		_durationFade = durationFade;
	}

	public void InitializeZoom(GameObject zoomPoint, float durationZoom)
	{
		_zoomtState = true;
		_zoomPoint = zoomPoint;
		_durationZoom = durationZoom;
	}

	//Sprites
	public void InitializeSpriteMovement(GameObject[] sprites, GameObject[] finalPointsSprites, float durationSprite, float[] durationSprites, bool moveSpritesState, bool moveSpritesStateSecuencial, bool moveSpritesStateSecuencialVariable)
	{
		// Only the modes passed as true run; all of them read the arrays set below.
		_moveSpritesState = moveSpritesState;
		_moveSpritesStateSecuencial = moveSpritesStateSecuencial;
		_moveSpritesStateSecuencialVariable = moveSpritesStateSecuencialVariable;

		_sprites = new GameObject[sprites.Length];
		for(int i=0; i<sprites.Length; i++)
		{
			_sprites[i] = sprites[i];
		}

		// Stores the sprites themselves rather than their positions, so the movers lerp from the
		// current position.
		_originalPositionsSprites = new GameObject[sprites.Length];
		for(int i=0; i<sprites.Length; i++)
		{
			_originalPositionsSprites[i] = sprites[i];
		}

		// The movers index this by sprite index, so it needs at least as many entries as sprites.
		_finalPointsSprites = new GameObject[finalPointsSprites.Length];
		for(int j=0; j<finalPointsSprites.Length; j++)
		{
			_finalPointsSprites[j] = finalPointsSprites[j];
		}

		_durationSprite = durationSprite;

		// A null array keeps the previous per-sprite durations; only the variable sequential mode
		// reads them.
		if(durationSprites != null)
		{
			_durationSprites = new float[durationSprites.Length];
			for(int j=0; j<durationSprites.Length; j++)
			{
				_durationSprites[j] = durationSprites[j];
			}
		}
	}

	public void InitializeFadeSprites(GameObject[] fadeSprites, float durationFadeSprite, float[]durationFadeSprites, bool fadeInSpritesState, bool fadeOutSpritesState)
	{
		_fadeInSpritesState = fadeInSpritesState;
		_fadeOutSpritesState = fadeOutSpritesState;

		// Snapshot taken now, so the fades start from the colours at initialization.
		_initialColorSprites = new Color[fadeSprites.Length];
		for(int j=0; j<_initialColorSprites.Length; j++)
		{
			_initialColorSprites[j] = fadeSprites[j].GetComponent<Renderer>().material.color;
		}
		
		_fadeSprites = new GameObject[fadeSprites.Length];
		for(int j=0; j<fadeSprites.Length; j++)
		{
			_fadeSprites[j] = fadeSprites[j];
		}
		
		_durationFadeSprite = durationFadeSprite;

		// Unlike the sprite-movement initializer, this requires a non-null array.
		_durationFadeSprites = new float[durationFadeSprites.Length];
		for(int j=0; j<durationFadeSprites.Length; j++)
		{
			_durationFadeSprites[j] = durationFadeSprites[j];
		}
	}

	//Senoidal Movement
	public void InitializeSenoidalMovement(float angle, float senoidalSpeed, float senoidalScale)
	{
		_senoidalMovementState = true;
		_angle = angle;
		_senoidalSpeed = senoidalSpeed;
		_senoidalScale = senoidalScale;
	}

	//Resize 
	public void InitializeResize(GameObject[] resizeSprites, float resizeScale, float durationResize)
	{
		_resizeState = true;

		_resizeSprites = new GameObject[resizeSprites.Length];
		for(int i=0; i<resizeSprites.Length; i++)
		{
			_resizeSprites[i] = resizeSprites[i];
		}	

		_resizeScale = resizeScale;

		// The direction is taken from the first sprite only, so at least one sprite is needed. A
		// scale equal to the target gives _upScale true, and that sprite counts as done at once.
		if(_resizeSprites[0].transform.localScale.x > _resizeScale)
		{
			_upScale = false;
		}
		else
		{
			_upScale = true;
		}

		_durationResize = durationResize;

	}

	//Background
	public void InitializeBackground(GameObject backgroundPlane, Texture2D[] backgrounds)
	{
		_backgroundPlane = backgroundPlane;

		_backgrounds = new Texture2D[backgrounds.Length];
		for(int i=0; i<backgrounds.Length; i++)
		{
			_backgrounds[i] = backgrounds[i];
		}

		// Shows the texture at the current _backgroundCount, which is kept from earlier calls;
		// this call does not count a step.
		_backgroundPlane.transform.GetComponent<Renderer>().material.SetTexture("_MainTex",_backgrounds[_backgroundCount]);
	}

	//Activate or Deactivate
	public void ActivateSprites(GameObject[] sprites)
	{
		// Enabling renderers counts as a step; the other activate and deactivate methods below do
		// not.
		for(int i=0; i<sprites.Length; i++)
		{
			sprites[i].GetComponent<Renderer>().enabled = true;
		}

		UpdateGeneralState();
	}

	public void ActivateObjects(GameObject[] objects)
	{
		for(int i=0; i<objects.Length; i++)
		{
			objects[i].SetActive(true);
		}
	}

	public void DeactivateObjects(GameObject[] objects)
	{
		for(int i=0; i<objects.Length; i++)
		{
			objects[i].SetActive(false);
		}
	}

	public void DeactivateSprites(GameObject[] sprites)
	{
		for(int i=0; i<sprites.Length; i++)
		{
			sprites[i].GetComponent<Renderer>().enabled = false;
		}
	}

	public void ReduceAlphaSprite(GameObject[] sprites)
	{
		for(int i=0; i<sprites.Length; i++)
		{

			// Only fully opaque sprites (alpha exactly 1) are set to alpha 0 instantly; partly
			// faded sprites are left alone.
			if(sprites[i].GetComponent<Renderer>().material.color.a == 1)
			{
				float red = sprites[i].GetComponent<Renderer>().material.color.r;
				float green =  sprites[i].GetComponent<Renderer>().material.color.g;
				float blue =  sprites[i].GetComponent<Renderer>().material.color.b;
				float alpha = 0;
				sprites[i].GetComponent<Renderer>().material.color = new Color(red, green, blue, alpha);
			}
		}
	}

	public void IncreaseAlphaSprite(GameObject[] sprites)
	{
		for(int i=0; i<sprites.Length; i++)
		{
			
			// Only fully transparent sprites (alpha exactly 0) become opaque instantly.
			if(sprites[i].GetComponent<Renderer>().material.color.a == 0)
			{
				float red = sprites[i].GetComponent<Renderer>().material.color.r;
				float green =  sprites[i].GetComponent<Renderer>().material.color.g;
				float blue =  sprites[i].GetComponent<Renderer>().material.color.b;
				float alpha = 1;
				sprites[i].GetComponent<Renderer>().material.color = new Color(red, green, blue, alpha);
			}
		}
	}

	//Getters
	//General State
	public int GetGeneralState()
	{
		return _generalState;
	}

	//Audios
	public void InitializeAudio(AudioClip[] audios)
	{
		_sounds = new AudioClip[audios.Length];
		for(int i=0; i<audios.Length; i++)
		{
			_sounds[i] = audios[i];
		}

		// Playback restarts from the first clip.
		_musicSelector = 0;
	}
	
	public void PlayAudio()
	{
		// Plays the current clip, then advances the index. With 3 clips, successive calls play 0,
		// 1, 2, 2.
		GetComponent<AudioSource>().PlayOneShot(_sounds[_musicSelector]);
		ChangeTrack();
		UpdateGeneralState();
	}
	
	public void ChangeTrack()
	{
		if(_musicSelector < _sounds.Length-1)
		{
			_musicSelector++;
		}
	}

	//Change Scene
	public void ChangeScene(string sceneName)
	{
		// LoadScene with no mode argument replaces the current scene.
		SceneManager.LoadScene(sceneName);
	}
}
