/*
 * Scrolls this body left while the Starter flag is on and the level isn't in death state, and
 * stops it otherwise. When YPÄÄLLE is set, it also eases its y toward the y of the
 * BackgroundManager object. Once it passes x = -width, it jumps right by twice the width. Start
 * finds every object it needs by name.
 */
using UnityEngine;

public class Background : MonoBehaviour
{

   private Rigidbody2D rb;
   public float scrollspeed;
   private Starter starter;
   private GameObject platform;
   public float speedo;
   private Vector2 target;
   public bool YPÄÄLLE;
   private LevelManagement LM;
   private Vector2 originalpos;
   public float width = 38;
   private Vector3 velocity = Vector3.zero;
   private MainBoxManager BoxManager;
   private float originalspeed;
   private GameObject BackgroudManageri;
   private Camera Kamera; 
    void Start()
    {
        Kamera = Camera.main;
        platform = GameObject.Find("platform");
        starter = GameObject.Find("Starter").GetComponent<Starter>();
        rb = GetComponent<Rigidbody2D>();
        LM = GameObject.Find("Levelmanager").GetComponent<LevelManagement>();
        originalpos = transform.position;
        BoxManager = GameObject.Find("Levelmanager").GetComponent<MainBoxManager>();
        originalspeed = scrollspeed;
        BackgroudManageri = GameObject.Find("BackgroundManager");

    }
    void Update()
    {
        // Speed grows with box speed relative to its starter value: originalspeed 2, Boxspeed 6
        // and starterspeed 3 give 4.
        scrollspeed = originalspeed + BoxManager.Boxspeed/BoxManager.starterspeed;
        if (LM.death == false)
            {
                target = (Vector2)BackgroudManageri.transform.position-originalpos;
                
            }

        if (starter.Starta == true && LM.death == false)
        {
            rb.velocity = new Vector2(-scrollspeed, 0);
            
        }
        else
        {
            rb.velocity = Vector2.zero;
        }

        if(YPÄÄLLE == true && LM.death == false)
        {
             // target.y + originalpos.y works out to the manager's current y: a manager at 5 and a
             // start at 1 give target.y 4 and a goal of 5.
             transform.position = Vector3.SmoothDamp(transform.position, new Vector2(transform.position.x, target.y+originalpos.y), ref velocity, speedo);
            
        }


        if (transform.position.x < -width)
        {
            Reposition();
        }
    }
    void Reposition()
    {
        // With width 38, x -38.5 becomes 37.5.
        Vector2 groundOffset = new Vector2(width * 2, 0);
        transform.position = (Vector2)transform.position + groundOffset;
    }
}
