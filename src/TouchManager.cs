/*
 * Turns a mouse click or a touch into player actions by comparing where the press started with
 * where it is 0.1 seconds later. A move of more than Screen.dpi / 15 pixels is a swipe: up calls
 * BackFlip and down calls Roll. Anything shorter is a jump.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TouchManager : MonoBehaviour
{
    private Vector2 startTouch;
    private Vector2 swipedelta;
    private PlayerMovement PM;
    public bool resetroll;
    private bool reset = true;
    private IEnumerator coroutine;
    private Vector2 touchpos;
    void Start()
    {
        PM = GameObject.Find("Player").GetComponent<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        Touch();

        if(Input.GetMouseButtonUp(0))
        {
            // WaitWindows clears reset, and releasing the mouse button sets it again.
            reset = true;
        }

        Debug.Log(reset);
    }
    /// <summary>
    /// Unity also calls a MonoBehaviour method named Reset in the editor when the component is
    /// added or reset.
    /// </summary>
    private void Reset()
    {
        startTouch = swipedelta = Vector2.zero;
    }

    private void Tap()
    {
        PM.Jump();
        Reset();
    }

    private void SwipeDown()
    {
        PM.Roll();
        resetroll = true;
    }

    private void Touch()
    {
        // Only the frame a press begins starts a wait, so a held press acts once.
        if ((Input.touchCount > 0 && reset)  || Input.GetMouseButtonDown(0))
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                touchpos = Input.touches[0].position;
                StartCoroutine("WaitMobile");
            }
            else if (Input.GetMouseButtonDown(0))
            {
                touchpos = Input.mousePosition;
                coroutine = WaitWindows();
                StartCoroutine(coroutine);
            }

        }

       
    }

    IEnumerator WaitWindows()
    {
        yield return new WaitForSeconds(0.1f);
        float distance;
        distance = Vector2.Distance(touchpos, Input.mousePosition);
        reset = false;
        // Example: at 300 dpi the threshold is 20 pixels.
        if (distance > Screen.dpi / 15)
        {
            reset = false;
            Swipe(touchpos, Input.mousePosition);
        }
        else
        {
            Tap();
        }
    }

    IEnumerator WaitMobile()
    {
        yield return new WaitForSeconds(0.1f);
        float distance;
        // A finger lifted before the wait ends counts as a tap.
        Vector2 endpos = Input.touchCount > 0 ? Input.touches[0].position : touchpos;
        distance = Vector2.Distance(touchpos, endpos);
        if (distance > Screen.dpi / 15)
        {
            Swipe(touchpos, endpos);
        }
        else
        {
            // A short touch calls Jump directly rather than Tap, so startTouch and swipedelta are
            // left as they are.
            PM.Jump();
        }
    }

    private void Swipe(Vector2 startpos, Vector2 endpos)
    {
        // A swipe with no vertical change does nothing.
        if (startpos.y < endpos.y)
        {
            PM.BackFlip();
        }
        else if (startpos.y > endpos.y)
        {
            SwipeDown();
        }
    }
}
