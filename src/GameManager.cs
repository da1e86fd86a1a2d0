using UnityEngine;

/// <summary>
/// On the main camera. Writes the light's defaults, saves each checkpoint the player passes so that
/// level select offers it, and brings the camera and the player back to the last one saved.
/// </summary>
public class GameManager : MonoBehaviour {

	public static int numberOfPoint;

	public float lightSpeedDefault;
	public float distanteBetweenPointsDefault;
	// The level's checkpoints, in order.
	public GameObject[] _checkPoints;
	public Teleport _teleport;

	bool _checkBG;
	int _lastCheck = -1;

	void Awake () {
		PlayerPrefs.SetFloat("lightSpeedDefault", lightSpeedDefault);
		PlayerPrefs.SetFloat("distanteBetweenPointsDefault", distanteBetweenPointsDefault);
	}

	// The level starts at the checkpoint that level select chose.
	void Start () {
		TryCameraToFindLastCheckpoint();
		SetCheckBG(true);
	}

	void Update () {
		if (_checkBG) {
			if (PlayerPrefs.HasKey("CheckSpawn")) {
				_teleport.transform.position = PlayerPrefsX.GetVector3("CheckSpawn");
			}
			PlayerPrefs.SetFloat("DeadStartX", _teleport.transform.position.x);
			_teleport.SpawnPlayer();
			_checkBG = false;
		}

		// A checkpoint is passed once the player reaches its x.
		if (FindPlayer._currentPlayer) {
			for (int i = _lastCheck + 1; i < _checkPoints.Length; i++) {
				if (FindPlayer._currentPlayer.transform.position.x >= _checkPoints[i].transform.position.x) {
					SaveCheckPoint(i);
				}
			}
		}
	}

	void SaveCheckPoint (int i) {
		_lastCheck = i;
		Vector3 position = _checkPoints[i].transform.position;

		bool[] levelBool = PlayerPrefsX.GetBoolArray("LevelBool", false, _checkPoints.Length);
		Vector3[] checkVector = PlayerPrefsX.GetVector3Array("CheckVector", Vector3.zero, _checkPoints.Length);
		levelBool[i] = true;
		checkVector[i] = position;
		PlayerPrefsX.SetBoolArray("LevelBool", levelBool);
		PlayerPrefsX.SetVector3Array("CheckVector", checkVector);

		PlayerPrefsX.SetVector3("CheckSpawn", position);
		PlayerPrefs.SetInt("CountCheck", i);
	}

	public void TryCameraToFindLastCheckpoint () {
		if (PlayerPrefs.HasKey("CheckSpawn")) {
			Vector3 checkSpawn = PlayerPrefsX.GetVector3("CheckSpawn");
			Camera.main.transform.position = new Vector3(checkSpawn.x, checkSpawn.y, Camera.main.transform.position.z);
		}
	}

	// When set, the player comes back at the saved checkpoint on the next Update.
	public void SetCheckBG (bool checkBG) {
		_checkBG = checkBG;
	}
}
