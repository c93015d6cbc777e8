using UnityEngine;

public class KeyGUIController : MonoBehaviour
{

    // Use this for initialization
    void Start () {
        // Hidden until a key is picked up and showKey is called.
        renderer.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void showKey()
    {
        if (renderer.enabled == false)
        {
            renderer.enabled = true;
        }
    }
}
