/*
 * Drives a perched bird that picks a random color at spawn, waits until the player comes within
 * distance on x, then flies off diagonally and destroys itself once high enough. The target
 * follows the player while alive and freezes at the last seen position after death, so fleeing and
 * despawning still work then.
 */
using UnityEngine;

public class BirdManager : MonoBehaviour
{

    public float distance;

    GameObject Player;
    Animator anim;
    bool Go;

    Vector2 escapepoint;
    public float speed;
    LevelManagement LM;
    bool removed = false;

    Vector2 target;
    Vector2 lastpos;
    bool läppä;
    void Start()
    {
        LM = GameObject.Find("Levelmanager").GetComponent<LevelManagement>();
        anim = GetComponent<Animator>();
        Player = GameObject.Find("Player");
        // värirand spans 0 to 1000 inclusive: 0 to 498 gives black, 499 to 998 gray, and only 999
        // or 1000 yellow.
        int värirand = Random.Range(0, 1001);
        if (läppä == true)
        {
            GetComponent<SpriteRenderer>().color = new Color(Random.Range(0, 2), Random.Range(0, 2), Random.Range(0, 2), 1);
        }
        else if (värirand >= 0 && värirand < 499)
        {
            GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 1f);
        }
        else if (värirand >= 499 && värirand < 999)
        {
            GetComponent<SpriteRenderer>().color = new Color(0.34f, 0.34f, 0.34f, 1f);
        }
        else
        {
            GetComponent<SpriteRenderer>().color = new Color(0.98f, 0.98f, 0f, 1f);
        }
    }


    void Update()
    {
        if (LM.death == false)
        {
            target = Player.transform.position;
            lastpos = target;
        }
        else if (LM.death == true)
        {
            target = lastpos;
        }
        if(removed==false && LM.death == false)
        {
            // The gap is signed, so a bird already behind the player also triggers; Go makes the
            // escape point get chosen only once.
            if (transform.position.x - target.x < distance && Go == false)
            {
                Go = true;

                int rand = Random.Range(0, 2);
                if (rand == 0)
                {
                    // The escape point is 100 units up and 100 left or right; the sprite flips
                    // only for the rightward path.
                    escapepoint = new Vector2(transform.position.x - 100, transform.position.y + 100);
                }
                else if (rand == 1)
                {
                    escapepoint = new Vector2(transform.position.x + 100, transform.position.y + 100);
                    GetComponent<SpriteRenderer>().flipX = true;
                }
            }
        }
        
        if (Go == true && removed == false)
        {
            anim.SetBool("FlyStart", true);

            // speed is a fixed step per frame, and flight continues after death because Go is
            // never cleared.
            transform.position = Vector2.MoveTowards(transform.position, escapepoint, speed);
        }
        // Despawns once 8 units above the target; removed stops any further updates.
        if (transform.position.y > target.y + 8 && removed == false)
        {
            removed = true;
            Destroy(this.gameObject);

        }
    }
}
