/*
 * Reads single-finger touches each frame and turns them into PlayerMovement calls and Animator
 * flags. A touch that has not moved 0.075 seconds after it begins is a tap and jumps. A touch that
 * moves more than Screen.dpi / 15 pixels, or ends, goes to End, which sorts it into an up swipe, a
 * down swipe or a tap. reset stays false after an action until every finger lifts, which keeps End
 * from acting again. With Onlyjump set, the only action is a jump, allowed from 0.5 seconds after
 * the first touch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TouchManagerV2 : MonoBehaviour
{
    private Vector2 fp;
    private Vector2 lp;
    private Vector2 prevpos;
    float dragDistance;
    private PlayerMovement PM;
    bool resetroll, resetbackflip;
    bool reset, moved;
    public bool Onlyjump;
    private bool firstjump, firstTouch;
    void Start()
    {
        dragDistance = Screen.dpi / 15;
        PM = GameObject.Find("Player").GetComponent<PlayerMovement>();
    }

    private IEnumerator Wait2()
    {
        yield return new WaitForSeconds(.5f);
        firstjump = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.touchCount == 1 && !firstTouch)
        {
            firstTouch = true;
            StartCoroutine("Wait2");
        }

        // While reset is false, prevpos follows lp, so on later frames prevpos equals lp and the
        // first branch below runs again.
        if(prevpos != lp && !reset)
        {
            prevpos = lp;
        }
        // Check and Backflip are cleared on the frame after End sets them, so each stays true for
        // one frame.
        if(resetroll)
        {
            Debug.Log("resetroll");
            resetroll = false;
            PM.Anim.SetBool("Check", false);
        }       
        if (resetbackflip)
        {
            Debug.Log("resetflip");
            resetbackflip = false;
            PM.Anim.SetBool("Backflip", false);
        }
        if (Input.touchCount == 0)
        {
            reset = true;
            moved = false;
        }
        if (Onlyjump)
        {

            // Tap runs on every frame that one finger is down, not only when it lands.
            if (Input.touchCount == 1 && firstjump)
            {
                Tap();
            }

        }
        else
        { 
            if (Input.touchCount == 1)
            {
                
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began || prevpos == lp)
                {
                    fp = touch.position;
                    lp = touch.position;
                    StartCoroutine("Wait");
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    lp = touch.position;
                    moved = true;
                }
                else if (touch.phase == TouchPhase.Ended && reset || (Mathf.Abs(lp.x - fp.x) > dragDistance && reset) || (Mathf.Abs(lp.y - fp.y) > dragDistance && reset))
                {
                        moved = true;
                        End(touch);
                }
            }
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(.075f);
        if(!moved)
        {
           reset = false;
             Tap();
        }
    }

    void End(Touch touch)
    {
        lp = touch.position;
        if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
        {
            reset = false;
            // The larger axis decides the direction; horizontal swipes are only logged.
            if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
            {
                if ((lp.x > fp.x))
                {
                    Debug.Log("Right Swipe");
                }
                else
                {
                    Debug.Log("Left Swipe");
                }
            }
            else
            {
                if (lp.y > fp.y)
                { //If the movement was up
                    // An up swipe acts only while PM.grounded is true.
                    if (PM.grounded)
                    {
                        PM.Jump();
                        PM.Anim.SetBool("Backflip", true);
                        PM.Anim.SetBool("Check", false);
                        Debug.Log("Up Swipe");
                        resetbackflip = true;

                    }
                }
                else
                {   //Down Swipe
                    PM.Roll();
                    PM.Anim.SetBool("Check", true);
                    PM.Anim.SetBool("Backflip", false);
                    resetroll = true;
                    Debug.Log("Down Swipe");
                }
            }
        }
        else
        {   //It's a tap as the drag distance is below the threshold
            Tap();
        }
    }

    private void Tap()
    {
        Debug.Log("Tap");
        PM.Anim.SetBool("Check", false);
        PM.Anim.SetBool("Backflip", false);
        PM.Jump();
    }
}
