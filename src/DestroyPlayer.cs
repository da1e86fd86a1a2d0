/*
 * Kills the player on contact with a hazard. It destroys the player, marks them dead in saved
 * prefs, removes lights, plays death sounds, resets light settings and spawns a death effect.
 * Objects tagged "Enemy" start hidden and harmless, and become deadly only while lit by the front
 * light.
 */
using UnityEngine;

public class DestroyPlayer : MonoBehaviour {
	public GameObject _deathAnimation;
	/// <summary>
	/// Static, so one value disables killing for every hazard at once.
	/// </summary>
	public static bool _noDestroyPlayer = false;
	GameObject audioLight;
	
	[HideInInspector]
	public bool _trigger = true;

	void Start ()
	{
		if(tag == "Enemy")
		{
			_trigger = false;
			GetComponent<Renderer>().enabled = false;
		}
	}
	
	/// <summary>
	/// Catches a player who is already inside when the trigger turns on, which Enter alone would
	/// miss.
	/// </summary>
	void OnTriggerStay2D(Collider2D other)
	{
		if(_trigger)
		{
			if (other.tag == "Player" && !_noDestroyPlayer) {
				
				PlayAudio();
				Destroy (other.gameObject);
				PlayerPrefsX.SetBool("PlayerStatus",false);
				
				if(GameObject.FindGameObjectsWithTag("Luz").Length > 0)
				{
					GameObject[] light;
					light = GameObject.FindGameObjectsWithTag("Luz");
					for (int i = 0; i < light.Length; i++)
						Destroy (light [i]);
						
				}
				ReturnLightProperties();
				Instantiate(_deathAnimation, other.transform.position, Quaternion.identity);
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(_trigger)
		{
			if (other.tag == "Player" && !_noDestroyPlayer) {
				
				PlayAudio();
				Destroy (other.gameObject);
				PlayerPrefsX.SetBool("PlayerStatus",false);
				
				if(GameObject.FindGameObjectsWithTag("Luz").Length > 0)
				{
					GameObject[] light;
					light = GameObject.FindGameObjectsWithTag("Luz");
					for (int i = 0; i < light.Length; i++)
						Destroy (light [i]);
						
				}
				
				// Only the Enter path mutes comet-light and buzz-saw audio.
				if(GameObject.FindGameObjectsWithTag("CometLight").Length > 0)
				{
					GameObject[] cometLight;
					cometLight = GameObject.FindGameObjectsWithTag("CometLight");
					for (int i = 0; i < cometLight.Length; i++)
						cometLight[i].GetComponent<AudioSource>().volume = 0;
						
				}
				
				if(GameObject.FindGameObjectsWithTag("BuzzSaw").Length > 0)
				{
					GameObject[] buzzSaw;
					buzzSaw = GameObject.FindGameObjectsWithTag("BuzzSaw");
					for (int i = 0; i < buzzSaw.Length; i++)
						buzzSaw[i].GetComponent<AudioSource>().volume = 0;
						
				}
				
				
				ReturnLightProperties();
				Instantiate(_deathAnimation, other.transform.position, Quaternion.identity);
			}
		}
			
		// The front light reveals the enemy and arms it; the light's tail hides and disarms it.
		if(tag == "Enemy")
		{
			if(other.tag == "LuzDelantera")
			{
				GetComponent<Renderer>().enabled = true;
				
				_trigger = true;
			}
			
			if(other.tag == "ColaLuz")
			{
				GetComponent<Renderer>().enabled = false;
				
				_trigger = false;
			}
		}
	}
	public void PlayAudio()
	{
		
		// Each sound plays only if an object with that name exists in the scene.
		if(GameObject.Find("AudioDestroyPlayer"))
		{
			audioLight = GameObject.Find("AudioDestroyPlayer");
			audioLight.GetComponent<AudioSource>().Play();
		}
		
		if(GameObject.Find("AudioBitDead"))
		{
			audioLight = GameObject.Find("AudioBitDead");
			audioLight.GetComponent<AudioSource>().Play();
		}
		
		
	}
	
	/// <summary>
	/// Copies the stored default distance and speed back into the live keys and zeroes the change
	/// counters; a missing default key is read as 0.
	/// </summary>
	public void ReturnLightProperties()
	{
		PlayerPrefs.SetFloat("lightSizeChaged",0);
		PlayerPrefs.SetFloat("lightSpeedChaged",0);
		
		float distance = PlayerPrefs.GetFloat("distanteBetweenPointsDefault");
        PlayerPrefs.SetFloat("distanteBetweenPoints", distance);

        float speed = PlayerPrefs.GetFloat("lightSpeedDefault");
        PlayerPrefs.SetFloat("lightSpeed", speed);
	}
}
