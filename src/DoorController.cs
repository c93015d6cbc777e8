using UnityEngine;

public class DoorController : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D coll) //changes level when skeleton with key steps on doors
    {
        if (coll.gameObject.tag.Equals("Player"))
        {
            SkeletonController player = coll.GetComponent<SkeletonController>();

            // Without the key nothing happens, and the player can walk past the door.
            if (player.hasLevelOneKey)
            {
                // SendMessage reaches GameController.LoadLevel by name, so a rename breaks this
                // call silently.
                GameObject.Find("GameController").SendMessage("LoadLevel", 3);
            }
        }
    }
}
