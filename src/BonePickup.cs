/*
 * Adds one bone to a skeleton that touches it, then hides itself so that later touches add nothing
 * more.
 */
using UnityEngine;

public class BonePickup : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (renderer.enabled)
        {
            SkeletonController player = coll.GetComponent<SkeletonController>();

            if (player)
            {
                player.boneCollected(1);
                renderer.enabled = false;
            }
        }
    }
}
