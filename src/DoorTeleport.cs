/*
 * Loads the scene named level1 when the player is inside the trigger and pushes up.
 */
using UnityEngine;

public class DoorTeleport : MonoBehaviour {
    public string target;


    private void Start()
    {
    }


    private void Update()
    {

    }

    void OnTriggerStay2D(Collider2D other)
    {
        print("Player enter");

        // Both checks run on every stay, so just standing in the trigger loads nothing.
        if (other.gameObject.tag.Equals("Player") && Input.GetAxis("Vertical") > 0)
        {
            print("Player load");
            Application.LoadLevel("level1");
        }
    }

}
