/*
 * On start, shifts the main texture of this object's renderer by (2.1, 0.5) in UV units; with no
 * renderer it logs and stops.
 */
using UnityEngine;

public class Test1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Renderer rend = GetComponent<Renderer>();

        if(rend == null)
        {
            Debug.Log("1236");
            return;
        }

        Vector2 textureOffset = new Vector2(2.1f, 0.5f);

        rend.material.SetTextureOffset ("_MainTex", textureOffset);     
	
	}
}
