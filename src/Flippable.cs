using UnityEngine;

public class Flippable : MonoBehaviour
{
    /// <summary>
    /// Mirrors the local x position, so a child moves to the side its parent now faces.
    /// </summary>
    public void Flip()
    {
        var pos = transform.localPosition;
        pos.x = -pos.x;
        transform.localPosition = pos;
    }
}
