/*
 * Pauses and resumes every AudioSource tagged "AudioSound" found at Start, remembering which ones
 * were playing so that resume restarts only those. PausedActive keeps repeated pause or resume
 * calls from acting twice.
 */
using UnityEngine;

public class ControlAudioSound : MonoBehaviour {

	int totalSounds;
	bool[] activatedSounds;
	GameObject[] audios;
	bool PausedActive;
	// Use this for initialization
	void Start () {
		
		// The list is built once here, so objects tagged later are not managed.
		audios = GameObject.FindGameObjectsWithTag("AudioSound");
		activatedSounds = new bool[audios.Length];
		
		for(int a = 0; a < audios.Length; a++){
			activatedSounds[a] = false;
		}
		
		PausedActive = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ResumeSounds()
	{
		// Resume does nothing unless a pause happened first.
		if(PausedActive == true)
		{
			for(int a = 0; a < audios.Length; a++){
				if(activatedSounds[a] == true)
				{
					activatedSounds[a] = false;
					audios[a].GetComponent<AudioSource>().Play();
				}
			}
			
			PausedActive = false;
		}
	}
	
	public void PauseSounds()
	{
		if(PausedActive == false)
		{
			for(int a = 0; a < audios.Length; a++){
				// Only sources that are playing now are marked, so silent ones stay silent after
				// resume.
				if(audios[a].GetComponent<AudioSource>().isPlaying == true)
				{
					activatedSounds[a] = true;
					audios[a].GetComponent<AudioSource>().Pause();
				}
			}
			
			PausedActive = true;
		}
	}
	
	public void Reset()
	{
		// Stops every source and clears the marks and the pause state.
		for(int a = 0; a < audios.Length; a++){
			
			activatedSounds[a] = false;
			audios[a].GetComponent<AudioSource>().Stop();
		}
		
		PausedActive = false;
	}
	
	void PrintNames()
	{
		string name = string.Empty;
		
		for(int a = 0; a < audios.Length; a++)name = name + activatedSounds[a]+" "; 
		
		Debug.Log(name);
	}
}
