using UnityEngine;

public class MenuController : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
		
	}
	
	// Update is called once per frame
	void Update()
    {
		
	}

    public void LoadLevel(int levelId)
    {
        // Requires an object named GameController in the scene; its LoadLevel does the work.
        GameObject.Find("GameController").SendMessage("LoadLevel", levelId);
    }

    public void QuitApplikation()
    {
        Application.Quit();
    }
}
