/*
 * Drives Boxspeed: zero until Starter's Starta flag is true, then the inspector speed, then rising
 * with the PlayerMovement score, and zero once LevelManagement reports death.
 */
using UnityEngine;

public class MainBoxManager : MonoBehaviour
{
    public float Boxspeed;
    public float starterspeed;
    private LevelManagement LevelManager;
    private bool death;
    private int Score;
    private int PrevScore;
    private PlayerMovement Movement;
    private bool Starta;
    private Starter starter;
    public float maxspeed;
    private bool startspeedset;
    void Start()
    {
        starter = GameObject.Find("Starter").GetComponent<Starter>();
        Movement = GameObject.Find("Player").GetComponent<PlayerMovement>();
        LevelManager = GameObject.Find("Levelmanager").GetComponent<LevelManagement>();
        Starta = starter.Starta;
        // The speed set in the inspector becomes the start speed. startspeedset makes it apply
        // once, when Starta first turns true.
        starterspeed = Boxspeed;
        Boxspeed = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Starta = starter.Starta;
        if (!Starta)
        {
            Boxspeed = 0;
        }
        else if(startspeedset == false)
        {
            startspeedset = true;
            Boxspeed = starterspeed;
        }

        // The speed is recomputed only when the score changes and only while below maxspeed, so
        // the last step can pass maxspeed. Score is read after this check, so a change acts one
        // frame later.
        if(PrevScore != Score)
        {
            PrevScore = Score;
            if(Boxspeed < maxspeed)
            {
                Boxspeed = getspeed(Score);
            }
        }
        Score = Movement.Score;
        death = LevelManager.death;
        // Checked last, so death overrides the other steps.
        if (death)
        {
            Boxspeed = 0;
        }
       
    }

    /// <summary>
    /// Example: score 10 with starterspeed 5 gives 100 / 50 + 5 = 7.
    /// </summary>
    public float getspeed(int score)
    {
        return (Mathf.Pow(score, 2) / 50) + starterspeed;
    }
}
