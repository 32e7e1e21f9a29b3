using UnityEngine;

/// <summary>
/// Rising water that climbs at 100 units per second until its local y reaches 120.
/// </summary>
public class Water : MonoBehaviour {
    public static Water _instance;


    public static Water getInstance() {

        return _instance;
    }

	// Use this for initialization
	void Start () {
        _instance = this;



	}
	public void Reset () {
        // Puts the water back at its starting height below the tower.
        transform.localPosition = new Vector3(5,-223,-0.15f);
	}

	// Update is called once per frame
	void Update () {
        
        // The climb is frame-rate independent through Time.deltaTime and overshoots 120 by at most
        // one frame's step.
        if(transform.localPosition.y<120) {
            transform.localPosition+=new Vector3(0,Time.deltaTime*100,0);
        }
	}
}
