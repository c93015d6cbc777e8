/*
 * Walks an enemy back and forth, once per frame after the other updates. It changes course only
 * while the vertical velocity is exactly zero.
 */
using UnityEngine;

public class Gumba : MonoBehaviour
{

    public Direction direction;

    // Use this for initialization
    void Start()
    {
	
    }

    // Update is called once per frame
    void LateUpdate()
    {
        var rigi = GetComponent<Rigidbody2D>();
        var trans = GetComponent<Transform>();
        // A falling or jumping enemy keeps its current velocity.
        if (rigi.velocity.y == 0)
        {
	        // Zero horizontal speed means a wall stopped it, so it turns. For example, an enemy
	        // walking left into a wall gets velocity (1, 0) and a scale x of 1.
	        if (rigi.velocity.x == 0)
	        {
		        if (direction == Direction.Left)
		        {
			        direction = Direction.Right;
		        }
		        else if (direction == Direction.Right)
		        {
			        direction = Direction.Left;
		        }
	        }
	        if (direction == Direction.Left)
	        {
		        rigi.velocity = new Vector2 (-1f, 0);
		        // A negative x scale mirrors the sprite to face left.
		        trans.localScale = new Vector3(-1, 1, 1);
	        }
	        else
	        {
		        rigi.velocity = new Vector2(1f, 0);
		        trans.localScale = new Vector3(1, 1, 1);
	        }
        }
    }

    public enum Direction
    {
        Left,
        Right
    }
}
