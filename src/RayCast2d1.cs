/*
 * Drives a moving band of light resting on the "mapa" layer. A row of empty point objects, spaced
 * distanteBetweenPoints apart and slid right by speed each frame, casts a line straight up from
 * each point, and the hits feed a LineRenderer, a PolygonCollider2D strip and the positions of the
 * front and back light objects. Speed and spacing are kept in PlayerPrefs, where other code can
 * set targets that Update ramps toward. A fade, gated by preferences and the polygon's
 * player-collision state, can blink and switch off the light, which is restored once its front
 * light falls behind the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class RayCast2d1 : MonoBehaviour {
	public bool flag;
	public bool front;
	public bool back;
	public GameObject LuzDelantera; 
	public GameObject LuzTrasera;
	public GameObject lightMesh;
	int[] triangles;
	int[] triangles2;
	/// <summary>
	/// The lower edge sits (xoffset, yoffset) times factor below the hits, that is (0, -1); the
	/// line and both lights sit halfway, at (0, -0.5).
	/// </summary>
	float xoffset = 0;
	public Transform SightStart;
	public GameObject polygon;
	PolygonCollider2D _polygonCollider;
	LineRenderer lineRenderer;
	GameObject LuzDelantera1;
	GameObject LuzTrasera1;

	float yoffset = -10; 
	float factor = 0.1f;

	/// <summary>
	/// Filled during Update and cleared at its end, so each frame starts with empty lists.
	/// </summary>
	List<Vector3> lightHits = new List<Vector3>();
	List<Vector2> upperEdge = new List<Vector2>();
	List<Vector2> lowerEdge = new List<Vector2>();

	public int numberOfPoints;
	public float distanteBetweenPoints;
	/// <summary>
	/// Empty objects whose positions serve only as ray origins.
	/// </summary>
	GameObject[] points;

	public float speed;
	public float defaultSpeed;
	public float defaultDistance;

	int direction;
	/// <summary>
	/// Left end of the point row; Update adds speed * deltaTime to it each frame, so the row drifts
	/// right.
	/// </summary>
	float positionXinitial;
	float positionYinitial;
	public float raycastLength;

	public Color[] lightColors;
	Color colorLight;

	/// <summary>
	/// Incremented each time the fade reaches zero alpha; reaching 2 disables the light's parts.
	/// </summary>
	private int _dissapearCount = 1; // Máximo 3, contando cuando empieza el primero
	/// <summary>
	/// Sign of the alpha change: -1 fades out, 1 fades back in.
	/// </summary>
	private int _dissapearDirection = -1;
	private bool _dissapearLight = false;
	/// <summary>
	/// Front light's material color captured in Start and restored whenever no fade is running.
	/// </summary>
	private Color _colorFrontLight;
	public float _distanceToDestroy = 20; // Para determinar a partir de cuanto hay que destruirlo (no dejar rastro)
	private bool _dissapearLightChecked = false;

	/// <summary>
	/// Publishes the point count to GameManager in Awake, before any Start runs.
	/// </summary>
	void Awake() {
		GameManager.numberOfPoint = numberOfPoints;
	}

	// Use this for initialization
	void Start () {
		// Setear distancia entre luz y luz a un default
		PlayerPrefs.SetFloat("DistanceBetweenLights", 6.5f);
		
		
			// Unless a power-down is active, the stored speed and spacing are overwritten with
			// their stored defaults.
			bool lightSpeedActive = PlayerPrefsX.GetBool("lightSpeedActivePowerDown");
		bool lightSizeActive = PlayerPrefsX.GetBool("lightSizeActivePowerDown");

		float defaultLightSpeed = PlayerPrefs.GetFloat("lightSpeedDefault"); 
		float defaultLightSize = PlayerPrefs.GetFloat("distanteBetweenPointsDefault");

		if (!lightSpeedActive){
			PlayerPrefs.SetFloat("lightSpeed", defaultLightSpeed); 
		}	 
		if (!lightSizeActive){
			PlayerPrefs.SetFloat("distanteBetweenPoints", defaultLightSize); 
		}		

		if (front) {
			LuzDelantera1 = GameObject.Instantiate (LuzDelantera, this.transform.position, Quaternion.identity);
		}

		if (back) {
			LuzTrasera1 = GameObject.Instantiate (LuzTrasera, this.transform.position, Quaternion.identity);
		}

		// The collider path below is built from world-space hit points, which match the polygon's
		// local space only while it sits at the origin with no rotation or scale.
		lightMesh.transform.position = new Vector3 (0, 0, lightMesh.transform.position.z);
		polygon.transform.position = new Vector3 (0, 0, polygon.transform.position.z);


		_polygonCollider = polygon.GetComponent<PolygonCollider2D>();

			lineRenderer = GetComponent<LineRenderer>();
			lineRenderer.SetWidth (yoffset * factor, yoffset * factor);
			// The stored speed is used only if it is at least 0.1, otherwise defaultSpeed; writing
			// it back keeps field and preference equal, since Update rereads the preference.
			speed = (PlayerPrefs.GetFloat ("lightSpeed", 0) != 0 && PlayerPrefs.GetFloat ("lightSpeed", 0) >= 0.1)?PlayerPrefs.GetFloat ("lightSpeed", 0):defaultSpeed;
			PlayerPrefs.SetFloat("lightSpeed",speed);

			// A zero (unset) spacing falls back to defaultDistance.
			distanteBetweenPoints = (PlayerPrefs.GetFloat ("distanteBetweenPoints", 0) != 0)?PlayerPrefs.GetFloat ("distanteBetweenPoints", 0):defaultDistance;
			PlayerPrefs.SetFloat("distanteBetweenPoints",distanteBetweenPoints);

			// The row is centred on this object with integer halving: 5 points, spacing 2, x = 10
			// gives 10 - 2*2 = 6, so points at 6, 8, 10, 12, 14.
			positionXinitial = transform.position.x - (numberOfPoints / 2)*distanteBetweenPoints;
			positionYinitial = transform.position.y;
			points = new GameObject[numberOfPoints];
	    
	        for(int i = 0; i < numberOfPoints; i++){
	            points[i]=new GameObject();
				points[i].transform.position=new Vector3(positionXinitial + i*distanteBetweenPoints, positionYinitial, transform.position.z);
	        }

			_colorFrontLight = LuzDelantera1.GetComponent<Renderer>().material.color;
	}



	void Update(){
		// A nonzero lightSpeedChaged is a target: speed moves 0.05 per frame toward it and the
		// target resets to 0 once reached; with no target, speed is reread from the preference.
		float lightSpeedChaged = PlayerPrefs.GetFloat("lightSpeedChaged", 0);
		bool UpToDown = PlayerPrefsX.GetBool("UpToDown");
		if (lightSpeedChaged!=0){ //Cambiar la velocidad
			if (UpToDown){
				if (speed>lightSpeedChaged){
					speed-=0.05f;
					PlayerPrefs.SetFloat("lightSpeed",speed);
					 
				}else{ 
					PlayerPrefs.SetFloat("lightSpeedChaged", 0);
				} 
			}else{
				if (speed<lightSpeedChaged){
					speed+=0.05f;
					PlayerPrefs.SetFloat("lightSpeed",speed);
				}else{
					PlayerPrefs.SetFloat("lightSpeedChaged", 0);
				}
			}
			
		}else{ 
			speed = PlayerPrefs.GetFloat("lightSpeed");
		}
		// Spacing ramps the same way at 0.002 per frame times timeScale, so it holds still while
		// the game is paused.
		float lightSizeChaged = PlayerPrefs.GetFloat("lightSizeChaged", 0);
		bool UpToDownLightSize = PlayerPrefsX.GetBool("UpToDownLightSize");
		if (lightSizeChaged!=0){ //Cambiar el tamaño de la luz
			if (UpToDownLightSize){
				if (distanteBetweenPoints>lightSizeChaged){
					distanteBetweenPoints-=0.002f*Time.timeScale;
					PlayerPrefs.SetFloat("distanteBetweenPoints",distanteBetweenPoints);	
				}else{
					PlayerPrefs.SetFloat("lightSizeChaged", 0);
				}
			}else{
				if (distanteBetweenPoints<lightSizeChaged){
					distanteBetweenPoints+=0.002f*Time.timeScale;
					PlayerPrefs.SetFloat("distanteBetweenPoints",distanteBetweenPoints);
				}else{
					PlayerPrefs.SetFloat("lightSizeChaged", 0);
				}
			}
			
		}

		// Positions are rebuilt from positionXinitial each frame, so spacing changes apply at
		// once.
		for(int i = 0; i < numberOfPoints; i++){				
				points[i].transform.position=new Vector3(positionXinitial + i*distanteBetweenPoints, positionYinitial, transform.position.z);
		}

		for (int i = 0; i < points.Length; i++) {
		
			Vector3 rayOffset = new Vector3(0, raycastLength, 0);
			// Each ray goes up raycastLength from its point and hits only the mapa layer; a miss
			// returns a zero point, which the test below drops.
			RaycastHit2D hit = Physics2D.Linecast(points[i].transform.position, points[i].transform.position+rayOffset, 1<<LayerMask.NameToLayer("mapa"));
				if (hit.point!=new Vector2(0,0)){
					lightHits.Add(new Vector3(hit.point.x, hit.point.y, 1));
					upperEdge.Add(new Vector2(hit.point.x, hit.point.y));
					lowerEdge.Add(new Vector2(hit.point.x + xoffset*factor, hit.point.y + yoffset*factor));

				}
				
		}
		lineRenderer.SetVertexCount(upperEdge.Count);

		// The path lists the upper edge left to right in the first half and the lower edge right
		// to left in the second, closing the outline.
		Vector3[] vertices = new Vector3[upperEdge.Count*2];
		Vector2[] vertices2d = new Vector2[upperEdge.Count*2];
		
			for (int i = 0; i < upperEdge.Count; i++) {
				vertices2d[i] = upperEdge[i];
				vertices[i] = lightHits[i];
				lineRenderer.SetPosition(i, vertices[i] + new Vector3(xoffset*factor/2,yoffset*factor/2,0));
			}
			
			if (front) {
				// The front light sits on the last, rightmost hit and the back light on the first.
				LuzDelantera1.transform.position = vertices[upperEdge.Count - 1] + new Vector3 (xoffset * factor / 2, yoffset * factor / 2, -0.5f);
			}
			
			if (back){
				LuzTrasera1.transform.position = vertices[0] + new Vector3(xoffset*factor/2,yoffset*factor/2,0);
			}
			
			for (int i = 0; i < lowerEdge.Count; i++) {
				vertices2d [i + lowerEdge.Count] = lowerEdge [lowerEdge.Count - i - 1];
			}
		
		// Tapers the first 30 path vertices: vertex i drops (30 - i) / 30 of half the strip depth,
		// from 0.5 at i = 0 to about 0.017 at i = 29.
		int taperCount = 30;
		float taperDrop = 0;

			for(int i = 0; i < taperCount; i++){
				taperDrop = (((taperCount-i)/(float)taperCount)*(yoffset*factor/2) );
				vertices2d [i] += new Vector2(0, taperDrop);				
			}
		
			 
			 _polygonCollider.SetPath(0, vertices2d);
			 
			upperEdge.Clear();
			lowerEdge.Clear();
			lightHits.Clear();
		
		
		// Desaparecer la luz cuando sea necesario
		_dissapearLight = PlayerPrefsX.GetBool("DissapearLight", false);

		if (polygon){
			_dissapearLightChecked = polygon.GetComponent<PolygonPlayerCollision>().GetCollisionState();
		}

				
		// Fading runs only with player contact on the polygon, the DissapearLight preference set,
		// fewer than 3 fades counted and the front light ahead of the player.
		if (_dissapearLightChecked && _dissapearLight && _dissapearCount < 3 &&
		    LuzDelantera1.transform.position.x > FindPlayer._currentPlayer.transform.position.x){
				float alpha = colorLight.a;
				

				// Alpha bounces between 1 and 0, raising the count each time it bottoms out;
				// colorLight changes 0.5 per second, the front light's material 1 per second.
				if (alpha >= 1){
					_dissapearDirection = -1; // bajar
				}

				if (alpha <= 0){
					_dissapearDirection = 1; // subir
					_dissapearCount++;
				}

				// Aumentar y disminuir la luminosidad del color de la luz

				colorLight = new Color(colorLight.r, colorLight.g, colorLight.b, colorLight.a + Time.deltaTime * _dissapearDirection * 0.5f);

				LuzDelantera1.GetComponent<Renderer>().material.color = new Color(LuzDelantera1.GetComponent<Renderer>().material.color.r, LuzDelantera1.GetComponent<Renderer>().material.color.g, LuzDelantera1.GetComponent<Renderer>().material.color.b, 
				                                                      LuzDelantera1.GetComponent<Renderer>().material.color.a + Time.deltaTime * _dissapearDirection * 2 * 0.5f);

				// Starting from 1, the first time alpha bottoms out the count reaches 2, which
				// disables the collider, line, front sprite and collider, and back particles.
				if (_dissapearCount == 2){  // Desaparecer para siempre

					polygon.GetComponent<PolygonCollider2D>().enabled = false;

					GetComponent<LineRenderer>().enabled = false;

					LuzDelantera1.GetComponent<SpriteRenderer>().enabled = false;

					LuzDelantera1.GetComponent<Collider2D>().enabled = false;

					var emission = LuzTrasera1.GetComponent<ParticleSystem>().emission;
					emission.enabled = false;

					LuzTrasera1.GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;
				}
		} else {
			// Once the front light is behind the player while disappearing is requested, every
			// part is switched back on.
			if (FindPlayer._currentPlayer){
				if (LuzDelantera1.transform.position.x < FindPlayer._currentPlayer.transform.position.x &&
				    _dissapearLight){
					
					
					polygon.GetComponent<PolygonCollider2D>().enabled = true;
					
					GetComponent<LineRenderer>().enabled = true;
					
					LuzDelantera1.GetComponent<SpriteRenderer>().enabled = true;
					
					LuzDelantera1.GetComponent<Collider2D>().enabled = true;
					
					var emission = LuzTrasera1.GetComponent<ParticleSystem>().emission;
					emission.enabled = true;
					
					LuzTrasera1.GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = true;
					
					colorLight = lightColors[GetLevelCheckPoint()];
					
					LuzDelantera1.GetComponent<Renderer>().material.color = _colorFrontLight;
				}
			}

			// Outside a fade the tint resets to the checkpoint color and the front light to its
			// captured color.
			colorLight = lightColors[GetLevelCheckPoint()];
			LuzDelantera1.GetComponent<Renderer>().material.color = _colorFrontLight;
		}


		GetComponent<Renderer>().material.SetColor("_TintColor", colorLight);
		
		// Moving the row start here makes the next frame's rays advance.
		positionXinitial += Time.deltaTime*speed;   
	}


	void OnDestroy() {
		Destroy(LuzDelantera1);
		Destroy(LuzTrasera1);
	}

	/// <summary>
	/// Only the preference changes; Update picks it up when no ramp target is set.
	/// </summary>
	public void ChangeSpeed(float speed){
		PlayerPrefs.SetFloat("lightSpeed", speed);
	}

	public void ChangeLightSize(float size){
		 
		PlayerPrefs.SetFloat("distanteBetweenPoints", size);
	}


	/// <summary>
	/// CountCheck indexes lightColors, so it must stay below that array's length.
	/// </summary>
	private int GetLevelCheckPoint(){
		return PlayerPrefs.GetInt("CountCheck");
	}

	public bool OutOfLimit(){
		float posCam = Camera.main.transform.position.x;
		float posLightBack = LuzTrasera1.transform.position.x;

		// True once the back light is more than _distanceToDestroy right of the camera: camera at
		// 0, light at 25, limit 20 gives true.
		if (posLightBack - posCam > _distanceToDestroy){
			return true;
		}
		return false;
	}

	public bool CreateLightLimit(){
		float distanceBetweenLights = PlayerPrefs.GetFloat("DistanceBetweenLights");
		float positionInitialTotalObject = PlayerPrefs.GetFloat("DeadStartX");
		float posLightBackXPlayer = LuzTrasera1.transform.position.x;
		
		// True while the back light's offset from DeadStartX lies strictly between
		// DistanceBetweenLights and 10 more; with 6.5 that is between 6.5 and 16.5.
		if (distanceBetweenLights < posLightBackXPlayer - positionInitialTotalObject &&
		    posLightBackXPlayer - positionInitialTotalObject < distanceBetweenLights + 10){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Update reassigns this field from the DissapearLight preference each frame.
	/// </summary>
	public void Disappear(){
		_dissapearLight = true;
	}

	public void AppearLight(){
		// Re-enables every part unless 3 fades have been counted.
		if (_dissapearCount < 3){

						polygon.GetComponent<PolygonCollider2D>().enabled = true;
					
						GetComponent<LineRenderer>().enabled = true;
					
						LuzDelantera1.GetComponent<SpriteRenderer>().enabled = true;
					
						LuzDelantera1.GetComponent<Collider2D>().enabled = true;
					
						var emission = LuzTrasera1.GetComponent<ParticleSystem>().emission;
						emission.enabled = true;
					
						LuzTrasera1.GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = true;
		}
	}
}
