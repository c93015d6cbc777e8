using UnityEngine;

public class AutoHide : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Hides the renderer at start, so the object is only visible in the editor.
        renderer.enabled = false;
    }
	
}
