/*
 * Teleports the player to the exit portal on trigger contact and plays the sound of an object
 * named AudioPortal if one exists. When the FirstTimePortal preference is set, the collider is
 * only stored, and RealizeEffect moves it later, nearly freezes time for a moment, and then plays
 * the sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Portal : MonoBehaviour
{
    public GameObject _exitPortal;
    GameObject audioLight;
    Collider2D otherTmp;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            bool firstTime = PlayerPrefsX.GetBool("FirstTimePortal",false);

            if(!firstTime)
            {
                other.transform.position = _exitPortal.transform.position;
                PlayAudio();
            }else
            {
                otherTmp = other;
            }
             
        }
    }

    public void RealizeEffect()
    {
        StartCoroutine(Waiting());
    }

    public void PlayAudio()
    {
        if(GameObject.Find("AudioPortal"))
        {
            audioLight = GameObject.Find("AudioPortal");
            audioLight.GetComponent<AudioSource>().Play();
        }
    }

    IEnumerator Waiting()
    {
        otherTmp.transform.position = _exitPortal.transform.position;
        Time.timeScale = 0.0000001f;
        // WaitForSeconds counts scaled time, so waiting 3 × timeScale while time runs at timeScale
        // lasts about 3 real seconds.
        yield return new WaitForSeconds(3f*Time.timeScale);
        Time.timeScale = 1f;
        PlayAudio();
    }
}
