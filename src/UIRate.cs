/*
 * Opens a fixed store page URL when the button is touched; Start does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIRate : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    public void OnTouch()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.platformgame");
    }
}
