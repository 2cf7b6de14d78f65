/*
 * Drives a 2D runner character. Each frame it reads keys to jump, roll, backflip or change a
 * drunkenness level sent to DrunkManager, and copies the start and death flags from the Starter
 * and LevelManagement objects. Collisions with tagged ground objects set grounded and restore the
 * stored gravity scale. Trigger contacts either consume beer and bread pickups or add a point to a
 * score that is pushed to the platform and background managers. The other methods rely on
 * references that Start finds by name and on the gravity scale it caches.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    public Rigidbody2D rb;
    public float jump;

    public bool grounded;
    public bool death;

    LevelManagement LevelManager;

    public int Score;
    public TextMeshProUGUI FinalTextScore;

    /// <summary>
    /// Initial gravity scale read in Start; landing, leaving ground and grounded rolls put this
    /// value back after an airborne roll has raised it to 10.
    /// </summary>
    private float _gravityscale;

    public Animator Anim;

    private int Drunkness;
    private DrunkManager Drunkmanager;
    public GameObject PaaKamera;

    public bool Starta;
    private Starter starter;

    private Audio audio1;
    public bool animplay;

    private bool die;

    HightDifference HightDifferenceScript;
    BackgroudManageri BackgroundManagerScript;

    SpriteRenderer renderi;
    private void Start()
    {
        audio1 = GameObject.Find("AudioManager").GetComponent<Audio>();
        starter = GameObject.Find("Starter").GetComponent<Starter>();
        Drunkmanager = PaaKamera.GetComponent<DrunkManager>();
        HightDifferenceScript = GameObject.Find("platform").GetComponent<HightDifference>();
        LevelManager = GameObject.Find("Levelmanager").GetComponent<LevelManagement>();
        rb = GetComponent<Rigidbody2D>();
        _gravityscale = rb.gravityScale;
        Anim = GetComponent<Animator>();
        BackgroundManagerScript = GameObject.Find("BackgroundManager").GetComponent<BackgroudManageri>();

        renderi = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // Falling more than 15 units left of the object named "platform" sets death on
        // LevelManager, which the local death flag copies later in this same frame.
        if(transform.position.x < GameObject.Find("platform").transform.position.x -15 && death == false)
        {
            LevelManager.death = true;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            Drunkness--;
            Drunkmanager.Drunk(Drunkness);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            Drunkness++;
            Drunkmanager.Drunk(Drunkness);
        }
        // The die flag makes this run once. The collider becomes a trigger so the body falls
        // through the ground, rotation is unfrozen, and torque plus an upward, slightly backward
        // impulse throws it spinning.
        if(death == true && die == false)
        {
            die = true;
            BoxCollider2D _collider = GetComponent<BoxCollider2D>();
            _collider.isTrigger = true;
            rb.freezeRotation = false;
            Anim.SetBool("Dead", true);
            rb.AddTorque(1000);
            rb.AddForce(new Vector2(-0.5f, 17), ForceMode2D.Impulse);
            renderi.sortingLayerName = "Effects";

        }

        // These copies come after the death reaction, so a death first seen this frame starts the
        // reaction on the next frame.
        Starta = starter.Starta;
        death = LevelManager.death;
        // GetKey rather than GetKeyDown, so holding Space jumps again on every frame the player is
        // grounded.
        if (Input.GetKey(KeyCode.Space) && Starta == true && death == false)
        {
            Jump();
        }
        if(Input.GetKeyDown(KeyCode.DownArrow) && Starta == true && death == false)
        {
            Roll();
        }
        if (Input.GetKeyDown(KeyCode.UpArrow) && Starta == true && death == false)
        {
            BackFlip();
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // This tag and name list matches the one in OnCollisionExit2D; if they differ, grounded
        // can stay stuck.
        if (collision.gameObject.tag == "Platform" || collision.gameObject.tag == "GapStart" || collision.gameObject.tag == "GapEnd"
            || collision.gameObject.tag == "10" || collision.gameObject.tag == "Crane" || collision.gameObject.name == "Box" || collision.gameObject.tag == "10Beer")
        {

            if (grounded == false)
            {
                grounded = true;
                // Landing ends a roll: the "Check" bool marks an active roll and is cleared here.
                if (Anim.GetBool("Check") == true)
                {
                    Anim.SetBool("Check", false);
                    rb.gravityScale = _gravityscale;
                }
                rb.gravityScale = _gravityscale;
            }
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Platform" || collision.gameObject.tag == "GapStart" || collision.gameObject.tag == "GapEnd"
            || collision.gameObject.tag == "10" || collision.gameObject.tag == "Crane" || collision.gameObject.name == "Box" || collision.gameObject.tag == "10Beer")
        {
            if (grounded == true)
            {
                grounded = false;
                rb.gravityScale = _gravityscale;
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Beer only counts while alive. Bread lowers drunkenness but never below zero, while the A
        // key can push it negative.
        if(collision.tag == "Beer" && death == false)
        {
            Destroy(collision.gameObject);
            Drunkness++;
            Drunkmanager.Drunk(Drunkness);
        } else if (collision.tag == "Bread")
        {
            Destroy(collision.gameObject);
            if (Drunkness > 0)
            {
                Drunkness--;
                Drunkmanager.Drunk(Drunkness);
            }
            
        } else if (collision.isTrigger == true && collision.gameObject.name != "Starter")
        {
            // Any other trigger contact, except the object named "Starter", adds a point and
            // passes the new total to both managers.
            Score += 1;
            HightDifferenceScript.change = Score;
            BackgroundManagerScript.change = Score;
        }
    }
    public void Roll()
    {
        // A roll can't restart until landing clears "Check". An airborne roll sets gravity to 10
        // so the player drops faster; a grounded one keeps normal gravity.
        if (Starta == true && death == false && Anim.GetBool("Check") == false)
        {
            Anim.SetBool("Check", true);
            if (grounded == false)
            {
                rb.gravityScale = 10;
            }
            else
            {
                rb.gravityScale = _gravityscale;
            }
        }
    }
    public void Jump()
    {
        if (Starta == true && grounded == true && death == false )
        {
            audio1.Jump();
            rb.velocity = new Vector2(rb.velocity.x, jump);
        }
    }
    public void BackFlip()
    {
        // The Backflip bool is set whether or not Jump's conditions allowed the jump.
        Jump();
        Anim.SetBool("Backflip", true);
    }
}
