/*
 * Keeps a static reference to the first object tagged "Player", polling each physics step until
 * one exists. It forwards touch jump and movement input to that object's PlayerController, and
 * input is ignored while no player has been found.
 */
using UnityEngine;

public class FindPlayer : MonoBehaviour
{
    public static GameObject _currentPlayer;

    private void Start()
    {
        _currentPlayer = null;
    }

    private void FixedUpdate()
    {
        // Comparing with false uses Unity's object-to-bool conversion, so a destroyed player also
        // counts as missing and the tag lookup runs again.
        if (_currentPlayer == false)
        {
            if (GameObject.FindGameObjectWithTag("Player"))
            {
                _currentPlayer = GameObject.FindGameObjectWithTag("Player");
            }
        }
    }

    public void OnTouchJump(bool jumpBool)
    {
        if (_currentPlayer != null)
        {
            _currentPlayer.GetComponent<PlayerController>().Jump(jumpBool);
        }
    }

    public void OnTouchMoveHor(float horizonalInput)
    {
        if (_currentPlayer != null)
        {
            _currentPlayer.GetComponent<PlayerController>().Move(horizonalInput);
        }
    }

    public void OnTouchMoveVer(float verticalInput)
    {
        if (_currentPlayer != null)
        {
            _currentPlayer.GetComponent<PlayerController>().MoveVert(verticalInput);
        }
    }
}
