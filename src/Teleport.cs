/*
 * Spawns the player prefab above this teleporter only when FindPlayer._currentPlayer is unset. It
 * plays the reset and teleport sounds and saves PlayerStatus as true.
 */
using UnityEngine;

public class Teleport : MonoBehaviour {
	public GameObject _player;
	GameObject audios;
    GameObject audioLight;
	
	public void SpawnPlayer(){
			if(!FindPlayer._currentPlayer)
		{
			
				PlayAudio();
				// The height is (box half-height + circle radius) times scale y. For example, size
				// y 2, radius 0.5 and scale 1 place the player 1.5 units up.
				Instantiate(_player,new Vector3(transform.position.x, transform.position.y+ ((_player.GetComponent<BoxCollider2D>().size.y/2) + (_player.GetComponent<CircleCollider2D>().radius))*_player.transform.localScale.y, transform.position.z),Quaternion.identity);
				PlayerPrefsX.SetBool("PlayerStatus",true);
		}
	}
	
	public void PlayAudio(){
		// Each sound object is optional and found by name, so a scene without one simply skips
		// that sound.
		if(GameObject.Find("Audios")){
			audios=GameObject.Find("Audios");
			audios.GetComponent<ControlAudioSound>().Reset();
		}
        if (GameObject.Find("AudioTeleport"))
        {
            audioLight=GameObject.Find("AudioTeleport");
			audioLight.GetComponent<AudioSource>().Play();
        }
	}

}
