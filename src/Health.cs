/*
 * Handles the player's health. Touching a dangerous enemy starts WasHit, which takes one point and
 * keeps the player immune while it flickers. Each change updates the health bar, and a hit at zero
 * health reloads the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Health : MonoBehaviour
{

    bool isHit = false;
    public int health = 10;

    void OnTriggerStay2D(Collider2D coll)
    {
        // The enemy script may sit on the touched collider's object or on one of its parents.
        var gumba = coll.gameObject.GetComponentInParent<EnemyHealth>();
        if (gumba && !isHit && gumba.isDangerous())
        {
            StartCoroutine(WasHit());
        }
    }

    IEnumerator WasHit()
    {
        damage(1);
        isHit = true;
        float flicker = 0.1f;
        float imunity = 0.5f;
        // Five flicker cycles of 0.1 s give about half a second of immunity.
        for (int i = 0; i < imunity/flicker; i++)
        {
            GetComponent<SpriteRenderer>().color = Color.red;
            yield return new WaitForSeconds(flicker/2);
            GetComponent<SpriteRenderer>().color = Color.white;
            yield return new WaitForSeconds(flicker/2);
        }
        isHit = false;
    }

    /// <summary>
    /// Starting from 10, ten hits bring health to 0 and the eleventh hit calls die.
    /// </summary>
    void damage(int dmg)
    {
        if (health > 0)
        {
            health -= 1;
            updateHealthUi();
        }
        else
        {
            die();
        }
    }

    /// <summary>
    /// This needs a HealtBarScript on a child object.
    /// </summary>
    public void updateHealthUi()
    {
        GetComponentInChildren<HealtBarScript>().AdjustUi(health);
    }

    void die()
    {
        print("Die");
        var controller = GameObject.Find("GameController");
        controller.GetComponent<GameController>().reload();
    }
}
