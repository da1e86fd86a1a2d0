/*
 * Plays clips from _sounds by index as one-shots, and plays the AudioSource on the object named
 * "FatherVoice".
 */
using UnityEngine;

public class BitSoundsEvents : MonoBehaviour {
    public AudioClip[] _sounds;
    private bool _reduceVolume = false;

    void Start () {
	}

	void Update () {
        // Multiplies volume by 0.995 each frame, so after 200 frames it is about 0.37 of its
        // start.
        if (_reduceVolume)
            ReduceVolume(0.995f);
	}

    public void PlayAudio(int _musicSelector) {
        GetComponent<AudioSource>().PlayOneShot(_sounds[_musicSelector]);
    }

    public void PlayAudioFather() {
        GameObject.Find("FatherVoice").GetComponent<AudioSource>().Play();
    }

    private void ReduceVolume (float factor) {
        GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume * factor;
    }

    public void SetReduceVolume (bool value) {
        _reduceVolume = value;
    }
}
