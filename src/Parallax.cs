using UnityEngine;

public class Parallax : MonoBehaviour
{
	public float xParallax = 0.5f;              //How much the foreground and background moveswith the camera
	public float yParallax = 0.5f;              //How much the foreground and background moveswith the camera

	public float yOffset = 10;

	void Start()
	{

	}

	void Update()
	{
		var pos = transform.position;
		// Position is recomputed each frame from the parent, so with 0.5 the layer moves at half
		// the parent's speed.
		pos.x = transform.parent.position.x * xParallax;
		// yOffset is added after scaling. With parent y 4, this gives 4 × 0.5 + 10 = 12.
		pos.y = transform.parent.position.y * yParallax + yOffset;
		transform.position = pos;
	}
}
