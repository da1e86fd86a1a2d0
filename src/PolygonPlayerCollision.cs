using UnityEngine;

public class PolygonPlayerCollision : MonoBehaviour
{
    bool _collisionChecked;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    /// <summary>
    /// Set once by a Player collision while DissapearLight is true. Nothing here ever clears it.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            bool lightDisappearing = PlayerPrefsX.GetBool("DissapearLight",false);

           if(lightDisappearing)
           {
               _collisionChecked = true;
           }
        }
    }

    public bool GetCollisionState()
    {
        return _collisionChecked;
    }
}
