/*
 * Fades this object's AudioSource according to the player's horizontal distance. Update waits
 * until FindPlayer._currentPlayer is set and keeps that object. From then on, each frame
 * recomputes the x distance and the volume in VerifyDistance.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeControl : MonoBehaviour {

    private GameObject _currentPlayer;
    public float _factor = 0.5f;
    private AudioSource _audiosource;
    private float _step;
    private float _currentDistance;
    private float _maxDistance = 10f;
    private int _numberOfSteps = 10;

	// Use this for initialization
	void Start () {
        _audiosource = GetComponent<AudioSource>();
        // 10 / 10 gives distance bands one unit wide.
        _step = _maxDistance / _numberOfSteps;
	}
	
	// Update is called once per frame
	void Update () {
	    if(!_currentPlayer)
        {
            if (FindPlayer._currentPlayer)
            {
                _currentPlayer = FindPlayer._currentPlayer;
                _currentDistance = Mathf.Abs(_currentPlayer.transform.position.x - transform.position.x);
                VerifyDistance();
            }
        }
        else
        {
            _currentDistance = Mathf.Abs(_currentPlayer.transform.position.x - transform.position.x);
            VerifyDistance();
        }
        
	}

    void VerifyDistance()
    {
        float volume = _audiosource.volume;
        bool check = true;
        for (int i = 1; i <= _numberOfSteps; i++)
        {
            // The first band that contains the distance sets the volume. Example: a distance of
            // 3.5 falls below 4, giving (10 - 4) / 10 = 0.6, times _factor 0.5 = 0.3. At a
            // distance of 10 or more no band matches, so the sound is silenced.
            if (_currentDistance < i * _step && check)
            {
                volume = ((float)_numberOfSteps - i )/ _numberOfSteps;
                check = false;
            }
        }
        if (check)
        {
            _audiosource.volume = 0;
        }
        else
        {
            _audiosource.volume = volume*_factor;
        }
        
    }

    public void  PlayAudio()
    {
        GetComponent<AudioSource>().Play();
    }
}
