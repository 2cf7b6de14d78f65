/*
 * Drives camera blur, fisheye and twirl effects from a drunkenness level set through Drunk. Drunk
 * adjusts the effect settings and the sway multiplier, and once the level is above zero, Update
 * turns the twirl into a sine sway around muutettavaKulma.
 */
using UnityEngine;

using UnityStandardAssets.ImageEffects;
using TMPro;

public class DrunkManager : MonoBehaviour
{
    Blur myblur;
    Fisheye Fisheye;
    Twirl Twirl;
    int Twirlgoal;
    public bool twirlbool = false;
    int Känni;
    int lastKänni;
    float time;
    float starttime;

    bool firstframe =true;
    float muutettavaKulma = 360;
    int multiplier = 10;
    // Start is called before the first frame update
    void Start()
    {
        myblur = GetComponent<Blur>();
        Fisheye = GetComponent<Fisheye>();
        Twirl = GetComponent<Twirl>();
        Drunk(0);

    }

    // Update is called once per frame
    void Update()
    {
        if (twirlbool == true)
        {
            if (firstframe == true)
            {
                starttime = Time.time;
                firstframe = false;
            }
            
            time = Time.time - starttime;

        }
        if (Känni > 0)
        {
            twirlbool = true;
            // With multiplier at 26, for example, the angle swings 26 degrees either side of
            // muutettavaKulma, with a period of π seconds.
            Twirl.angle = muutettavaKulma - Mathf.Sin(2 * time) * multiplier;
        }
        
        // Steps the base angle down by 0.5 per frame until it rounds to Twirlgoal, but only while
        // the level differs from lastKänni; a match records the level.
        if (Mathf.RoundToInt(muutettavaKulma) != Twirlgoal && Känni > 0 && lastKänni != Känni)
        {
            muutettavaKulma = muutettavaKulma -0.5f;
        }
        else if (Mathf.RoundToInt(muutettavaKulma) == Twirlgoal && Känni > 0)
        {
            lastKänni = Känni;
        }
    }
    public void Drunk(int Drunkness)
    {
        Känni = Drunkness;
        if (Drunkness > 3)
        {
            myblur.iterations = Drunkness - 3;
            // multiplier accumulates across calls: from 10, Drunk(2) then Drunk(3) gives 26, and
            // each level above 3 adds 6 more and sets blur iterations to the level minus 3.
            multiplier+= 6;
        }
        if (Drunkness == 0)
        {
            Fisheye.strengthY = 0;
            Twirlgoal = 360;
        }
        if (Drunkness == 1)
        {
            
        }
        if (Drunkness == 2)
        {
            Fisheye.strengthY = 0.4f;
            multiplier += 8;
        }
        if (Drunkness == 3)
        {
            myblur.enabled = true;
            multiplier += 8;
        }
    }
    public float NewTime(float VanhaTime, int UusiKerroin)
    {
        return Mathf.Sin(10 * Mathf.Sin(VanhaTime * 2)/UusiKerroin * 2);
    }
}
