using UnityEngine;

public class ChangeTexture : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Writes a fixed log message and changes nothing else.
	/// </summary>
	public void ChangeActualTexture(Texture2D blockTexture)
	{
		Debug.Log ("asdfa");
	}
}
