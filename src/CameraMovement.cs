/*
 * After the Starter flag turns on, and while the player is alive, the camera SmoothDamps so that
 * the target sits at the view center plus two extra offsets. Each frame, those offsets ramp from 0
 * until their rounded values reach offsety and kokox, and then they latch. Meanwhile
 * orthographicSize grows until it rounds to goal. Starta is copied from the starter after the
 * offset steps, so those steps use last frame's value.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public Transform target;
    public float dampTime = 0.15f;
    private Vector3 velocity = Vector3.zero;
    private Starter starter;
    private bool Starta;
    public float offsety;
    public float offsetx;
    private Camera Camera2;
    public float goal;
    public float speed;
    private PlayerMovement PM;
    private float startX;
    public float speed2;
    private float kokox;
    private float lisättävä;
    private bool stop;
    private float lisättäväy;
    private bool stop2;

    void Start()
    {
        PM = GameObject.Find("Player").GetComponent<PlayerMovement>();
        Camera2 = GetComponent<Camera>();
        starter = GameObject.Find("Starter").GetComponent<Starter>();
        startX = transform.position.x;
        // For example, startX -3 and offsetx 10 give 7.
        kokox = Mathf.Abs(startX+offsetx);
    }
    // Update is called once per frame
    void Update()
    {
        
        if(Mathf.RoundToInt(lisättäväy) != offsety && Starta && PM.death == false && stop2 == false)
        {
            // This value only decreases, so it heads down from 0, and stop2 freezes it once it
            // reaches offsety.
            lisättäväy = lisättäväy - speed2 * Time.deltaTime * 40;
        }
        else if (Mathf.RoundToInt(lisättäväy) == offsety)
        {
            stop2 = true;
        }
        
         if (Mathf.RoundToInt(lisättävä) != Mathf.RoundToInt(kokox) && Starta && PM.death == false && stop == false)
        {
            lisättävä = lisättävä + speed2 * Time.deltaTime * 40;
        }
        else if (Mathf.RoundToInt(lisättävä) == Mathf.RoundToInt(kokox))
        {
            stop = true;
        }


        Starta = starter.Starta;
        if (Starta == true && Mathf.RoundToInt(Camera2.orthographicSize) != goal && PM.death == false)
        {
           Camera2.orthographicSize = Camera2.orthographicSize + speed * Time.deltaTime * 40; 
        }
        if (target && Starta == true && PM.death == false)
        {
            Vector3 point = Camera.main.WorldToViewportPoint(target.position);
            // This is the world offset from the view center to the target at the target's depth,
            // and adding it to the camera position centers the target.
            Vector3 delta = target.position - Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
            Vector3 destination = transform.position + delta;
            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(destination.x +lisättävä, destination.y + lisättäväy, destination.z), ref velocity, dampTime);
            
        }
    }
}
