using UnityEngine;

public class TeleporterScript : MonoBehaviour
{
    public float teleportForce = 500f;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Pushes whatever enters upward. A collider with no Rigidbody2D gives null here.
        Rigidbody2D rigBody = coll.rigidbody2D;
        rigBody.AddForce(new Vector2(0, teleportForce));
    }
}
