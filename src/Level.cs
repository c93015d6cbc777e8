using UnityEngine;

public class Level : MonoBehaviour {

    // Use this for initialization
    void Start () {
	    // Adds scene 1 to the current scene rather than replacing it.
	    Application.LoadLevelAdditive(1);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
