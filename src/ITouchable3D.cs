using UnityEngine;

/// <summary>
/// Touch callbacks for a 3D object. The plain ones track the finger over the object; the Anywhere
/// ones continue a touch that began on it after the finger leaves.
/// </summary>
public interface ITouchable3D  {
     
    void OnTouchBegan (); // When we put the finger down (pressed)

    void OnTouchEnded (); // When we put the finger up

    void OnTouchMoved (); // When we put the finger down and we move over the object

    void OnTouchStayed (); // When we put the finger down and we stay on the object (a very small movement can happen)

    void OnTouchEndedAnywhere (); // When we are touching the object and we put the finger up on another place

    void OnTouchMovedAnywhere (); // When we are touching the object and we move the finger to another place

    void OnTouchStayedAnywhere (); // When we are touching the object and we move the finger (a very small movement can happen)


}
