using UnityEngine;

public class KeyController : MonoBehaviour
{

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // The renderer acts as a taken flag, so the key is collected only once.
        if (renderer.enabled)
        {
            SkeletonController player = coll.GetComponent<SkeletonController>();
            if (player)
            {
                player.keyCollected();
                renderer.enabled = false;

                // Runs only for the player. It needs an object named KeyGUI in the scene.
                GameObject gui = GameObject.Find("KeyGUI");
                gui.GetComponent<KeyGUIController>().showKey();
            }
        }
    }
}
