/*
 * Moves and animates the player skeleton and handles its attack. FixedUpdate checks for ground and
 * walls, sets the speed, turns the sprite and damages enemies while hitButton is set. Update
 * handles jumps and starts the Hit coroutine, which raises hitButton for 0.4 s. Pickups call
 * boneCollected and keyCollected. Start needs an object tagged Respawn and a child with Health.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class SkeletonController : MonoBehaviour
{
    public Transform groundCheck;
    public LayerMask whatIsGround;
    public Transform sideCheck;

    public Transform attackBox;
    public LayerMask whatIsEnemy;

    /// <summary>
    /// This is static, so the count survives scene loads; GameController resets it to 0 on Escape
    /// and on reload.
    /// </summary>
    public static int bones = 0;

    public float maxSpeed = 10f;
    public float jumpForce = 400f;
    public int player_health = 100;

    private Animator anim;
    private bool facingRight = true;
    private bool grounded = false;
    private bool sided = false;

    private float groundRadius = 0.15f; //Radius for checking if ground is touched
    private float sideRadius = 0.3f; //Radius for checking if ground is touched at the side

    private bool hitButton = false;
    /// <summary>
    /// This counts attack presses so that an older coroutine cannot end a newer attack.
    /// </summary>
    private int hitPresses = 0;

    // Check for keys
    public bool hasLevelOneKey = false;

    void Start()
    {
        anim = GetComponent<Animator>();
        updateUI();
        GameObject spawnpoint = GameObject.FindGameObjectWithTag("Respawn");
        // The skeleton starts at the Respawn object's position whatever its placement in the
        // scene.
        this.transform.position = spawnpoint.transform.position;
    }

    void FixedUpdate()
    {
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
        sided = Physics2D.OverlapCircle(sideCheck.position, sideRadius, whatIsGround);
        anim.SetBool("Ground", grounded);

        anim.SetBool("HitButton", hitButton);
        
        anim.SetFloat("vSpeed", rigidbody2D.velocity.y);

        float move = Input.GetAxis("Horizontal");

        anim.SetFloat("Speed", Mathf.Abs(move));

        // While in the air against a wall, the old velocity is kept, so pushing into the wall does
        // not hold the skeleton there.
        if (grounded || !sided)
        {
            // Vertical speed is kept, so gravity and jumps still act. For example, a move of 0.5
            // gives a horizontal speed of 5.
            rigidbody2D.velocity = new Vector2(move * maxSpeed, rigidbody2D.velocity.y);
        }

        if (move > 0 && !facingRight)
        {
            Flip();
        }
        else if (move < 0 && facingRight)
        {
            Flip();
        }

        // Hit enemies
        if (hitButton)
        {   
            // Damage is applied on every physics step while hitButton is true, which lasts 0.4 s.
            // An enemy that is immune after a hit ignores the rest, because receiveDamage checks
            // isHit.
            var list = Physics2D.OverlapCircleAll(attackBox.position, 0.5f, whatIsEnemy);
            foreach (var l in list)
            {
                var enemy = l.GetComponent<EnemyHealth>();
                if (enemy)
                {
                    // Each enemy in the 0.5 radius is hit, and receiveDamage ignores it while it
                    // is immune.
                    enemy.receiveDamage(1);
                }
            }
        }
    }

    void Update()
    {
        //Handle Jump
        if (grounded && Input.GetKeyDown(KeyCode.Space))
        {
            anim.SetBool("Ground", false);
            rigidbody2D.AddForce(new Vector2(0, jumpForce));
        }

        // A coroutine starts every frame, but it only waits in frames where F was pressed.
        StartCoroutine(Hit());
    }

    IEnumerator Hit()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            var press = ++hitPresses;
            hitButton = true;
            yield return new WaitForSeconds(0.4f);
            // Only the latest press ends the attack, so a second press keeps its full 0.4 s.
            if (press == hitPresses) hitButton = false;
        }
    }

    void Flip()
    {
        facingRight = !facingRight;
        anim.SetBool("FacingRight", facingRight);

        // The skeleton's own scale is not changed; each Flippable child does the turning.
        foreach (var flip in GetComponentsInChildren<Flippable>())
        {
            flip.Flip();
        }
    }

    void updateUI()
    {
        GetComponentInChildren<Health>().updateHealthUi();
    }


    /// <summary>
    /// This needs an object tagged ScoreUi with a Text component, which shows the new total.
    /// </summary>
    public void boneCollected(int value)
    {
        bones += value;

        Text myText = GameObject.FindGameObjectWithTag("ScoreUi").GetComponent<Text>();
        myText.text = bones.ToString();
    }

    public void keyCollected()
    {
        hasLevelOneKey = true;
    }
}
