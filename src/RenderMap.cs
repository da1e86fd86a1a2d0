using UnityEngine;

/// <summary>
/// Every frame, each child renderer is switched to match Render.
/// </summary>
public class RenderMap : MonoBehaviour {
public bool Render;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Render) {
			Renderer[] mr=GetComponentsInChildren<Renderer>();
			
			for (int i=0;i<mr.Length;i++)
			{
				mr[i].enabled=true;
			}
		}else{
			Renderer[] mr=GetComponentsInChildren<Renderer>();
			
			for (int i=0;i<mr.Length;i++)
			{
				mr[i].enabled=false;
			}	
		}

	
	}
}
