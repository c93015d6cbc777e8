/*
 * Tracks an enemy's hits and knocks it off the stage when it dies. The player's attack calls
 * receiveDamage, and Health asks isDangerous to decide whether touching this enemy hurts. The
 * isHit flag blocks further hits while the red flicker plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealth : MonoBehaviour {

    bool isHit = false;
    public int health = 1;
    public bool invincible = false;

    /// <summary>
    /// Five red and white cycles of 0.1 s each keep the enemy immune for about half a second.
    /// </summary>
    IEnumerator WasHit(int dmg)
    {
        damage(dmg);
        isHit = true;
        float flicker = 0.1f;
        float imunity = 0.5f;
        for (int i = 0; i < imunity/flicker; i++)
        {
            GetComponent<SpriteRenderer>().color = Color.red;
            yield return new WaitForSeconds(flicker/2);
            GetComponent<SpriteRenderer>().color = Color.white;
            yield return new WaitForSeconds(flicker/2);
        }
        isHit = false;
    }

    public void receiveDamage(int dmg)
    {
        if (!invincible && !isHit)
        {
            StartCoroutine(WasHit(dmg));
        }
    }

    /// <summary>
    /// The default health of 1 falls to 0 on the first hit, which makes the enemy harmless; a
    /// second hit calls die.
    /// </summary>
    void damage(int dmg)
    {
        if (health > 0)
        {
            health -= 1;
        }
        else
        {
            die();
        }
    }

    /// <summary>
    /// Turning off every collider lets the body fall through the ground while the upward push and
    /// torque spin it away.
    /// </summary>
    void die()
    {
        print("Enemy Dies");
        var colliders = GetComponents<Collider2D>();
        foreach (var c in colliders)
        {
            c.enabled = false;
        }
        var body = GetComponent<Rigidbody2D>();
        body.AddRelativeForce(new Vector3(0, 200, 0));
        body.fixedAngle = false;
        body.AddTorque(400);
    }

    public bool isDangerous()
    {
        return health > 0;
    }
}
