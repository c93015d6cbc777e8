using UnityEngine;

public class DeathLineController : MonoBehaviour
{
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // Any player contact reloads the current level and resets the bone count.
        if (other.gameObject.tag == "Player")
        {
            GameObject.Find("GameController").GetComponent<GameController>().reload();
        }
    }
}
