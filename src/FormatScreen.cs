/*
 * Scales this object's mesh to the main orthographic camera's view, times _multiSize, with the
 * width taken from the camera's pixel aspect ratio.
 */
using UnityEngine;

public class FormatScreen : MonoBehaviour
{
    string _originMesh;
    public float _multiSize = 1.5f;
    float vertExtent;
    float horzExtent;

    private void Start()
    {
        _originMesh = GetComponent<MeshFilter>().sharedMesh.name;

        vertExtent = Camera.main.GetComponent<Camera>().orthographicSize * _multiSize;
        horzExtent = vertExtent * Camera.main.pixelWidth / Camera.main.pixelHeight;

        // Unity's built-in Plane spans 10 units, so its scale is divided by 10; e.g. size 5,
        // multiplier 1.5 and 16:9 give extents 13.33 by 7.5, hence scale 1.333 by 0.75.
        if(_originMesh == "Plane")
        {
            transform.localScale = new Vector3(horzExtent / 10f, 1f, vertExtent / 10f);
        }

        if (_originMesh == "Quad")
        {
            transform.localScale = new Vector3(horzExtent, vertExtent, 1f);
        }   
    }
}
