/*
 * Builds an endless track of prefab pieces, keeps the score from how far the Starter object has
 * moved, and ends the run when the player's x changes. Each frame, Update calls NewObstacleV2 once
 * this object's x is more than 6 past the newest piece in obstaclesInScene. That call appends one
 * or more instantiated pieces, each placed relative to the piece appended just before it.
 * ObstacleHight, BackgroundTarget and ObstacleTypes hold each piece's values at the piece's own
 * index in obstaclesInScene. After death, DeadWait sets lir one second later, and only then does
 * LoadLevel reload the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class LevelManagement : MonoBehaviour
{
    /// <summary>
    /// Every placed piece in order; the last entry anchors the next placement, so the list must
    /// already hold at least one piece before the first Update reads it.
    /// </summary>
    public List<GameObject> obstaclesInScene;
    public List<GameObject> Flats;
    public List<GameObject> Rises;
    public List<GameObject> Highstarts;
    public List<GameObject> Highends;
    public List<GameObject> Hights;
    public List<GameObject> Palaset;
    public List<GameObject> GapStart;
    public List<GameObject> GapEnd;
    public List<GameObject> NoObstacles;
    public List<GameObject> Up;
    public List<GameObject> UpStartHelp;
    public List<GameObject> UpStart;
    public List<GameObject> Crane;
    /// <summary>
    /// Type codes stored in ObstacleTypes; NewObstacle branches on them, while NewObstacleV2 only
    /// ever writes FLAT and HIGH.
    /// </summary>
    private static int FLAT = 1;
    private static int RISE = 2;
    private static int HIGH = 3;
    private static int HIGHSTART = 4;
    private static int HIGHEND = 5;
    private GameObject Player;
    public bool death;
    private float Playerpos;
    public GameObject gameovertext;
    public GameObject FinalScore;
    public GameObject Score;
    public TextMeshProUGUI Score2;
    public int[] ObstacleTypes;
    public int[] ObstacleHight;
    public int[] BackgroundTarget;
    public GameObject tyhjä;
    /// <summary>
    /// gap is set when a GapStart piece is placed and is closed on the next NewObstacleV2 call;
    /// gap2 is set and cleared within a single call.
    /// </summary>
    private bool gap;
    private bool gap2;
    public GameObject Starter;

    private HighscoreManager HS;
    public int Pisteet;

    public bool lir, debug;
    public GameObject normpalanen;
    public float Hight;
    /// <summary>
    /// The previous random picks, kept so the next pick differs from them; all start at 0.
    /// </summary>
    private int lastpart;
    private int lastdir, lastfirsttype;
    private void Awake()
    {
        Application.targetFrameRate = 60;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Entries are indexed by a piece's position in obstaclesInScene, so these arrays cover the
        // first 2000 pieces.
        ObstacleHight= new int[2000];
        ObstacleTypes = new int[2000];
        BackgroundTarget = new int[2000];

        ObstacleTypes[0] = FLAT;
        ObstacleTypes[1] = FLAT;
        ObstacleTypes[2] = FLAT;
        ObstacleHight[0] = 0;
        ObstacleHight[1] = 0;
        ObstacleHight[2] = 0;
        BackgroundTarget[0] = 0;
        BackgroundTarget[1] = 0;
        BackgroundTarget[2] = 0;

        // GameObject.Find needs objects named Player and Highscore in the scene; the player's
        // starting x is kept for the death check in Update.
        Player = GameObject.Find("Player");
        Playerpos = Player.transform.position.x;
        HS = GameObject.Find("Highscore").GetComponent<HighscoreManager>();
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            Screen.orientation = ScreenOrientation.Portrait;

        Score2 = Score.GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        // The score is how far Starter has moved left past x = -6: Starter at x = -20.4 gives
        // RoundToInt(14.4) = 14. The same value is shown on the label and stored in Pisteet.
        Score2.text = Mathf.RoundToInt(-Starter.transform.position.x - 6).ToString();

        Pisteet = Mathf.RoundToInt(-Starter.transform.position.x - 6);

        if (Input.GetKeyDown("escape"))
            Application.Quit();


        // This class only ever sets death to true, so the move check, the coroutine and NewScore
        // run at most once per scene load.
        if(!death)
        {
            // Any change of the player's x from its start value, even a small float difference,
            // counts as death.
            if (Player.transform.position.x != Playerpos)
            {
                death = true;
                StartCoroutine("DeadWait");
                HS.NewScore(Pisteet);
            }
        }


        // Example: newest piece at x = 10 and this object at x = 16.5 gives 6.5 > 6, so pieces are
        // added; at most one call per frame.
        if(transform.position.x -  obstaclesInScene[obstaclesInScene.Count -1].transform.position.x > 6)
        {
            NewObstacleV2();
        }
    }
    /// <summary>
    /// LoadLevel does nothing until this sets lir, one second after death.
    /// </summary>
    IEnumerator DeadWait()
    {
        yield return new WaitForSeconds(1f);
        lir = true;
    }


    public void LoadLevel()
    {
        if(lir)
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }



    /// <summary>
    /// Appends the next stretch of track. step and nextpart are read from the newest piece at call
    /// start but are added to whichever piece is newest when each later placement happens. A
    /// pending gap is closed first. Then one piece chosen by direction is added: 0 a GapStart that
    /// opens a gap for the next call, 1 a piece from Palaset, 2 an up start followed by an Up
    /// piece. In debug mode only normpalanen is placed, 6 further at the same height, since step
    /// and nextpart keep their defaults there.
    /// </summary>
    private void NewObstacleV2()
    {
        bool up = false;
        // step is the x distance to this call's own piece: 6 normally, 12 after a piece tagged "10"
        // or "10Beer". nextpart raises that piece by 4 after an "Up" piece.
        int step = 6;
        int nextpart = 0;
        int hightstart = 0;
        if(!debug)
        {
            if (obstaclesInScene[obstaclesInScene.Count - 1].tag == "10" || obstaclesInScene[obstaclesInScene.Count - 1].tag == "10Beer")
            {
                nextpart = 0;
                step = 12;
            }
            if (obstaclesInScene[obstaclesInScene.Count - 1].tag == "Up")
            {
                nextpart = 4;
            }

            // direction is 0, 1 or 2, because the int Random.Range max is exclusive, and it never
            // repeats the last call's value. lastdir starts at 0, so the first direction is 1 or
            // 2. A gap opens only with direction 0, so the call that closes a gap never opens
            // another.
            int direction = Random.Range(0, 3);
            while(direction == lastdir)
            {
                direction = Random.Range(0, 3);
            }
            lastdir = direction;

            // Decides how a gap pending from the previous call is closed. 0 gives a plain gap end,
            // 1 a crane over the gap, and 2 a gap end 3 further on and 2 lower. lastfirsttype starts
            // at 0, so the first value is 1 or 2.
            int firsttype = Random.Range(0, 3);

            while (firsttype == lastfirsttype)
            {
                firsttype = Random.Range(0, 3);
            }
            lastfirsttype = firsttype;
            

            int gap2nextpart = 0;
            int gap2hight = 0;
            bool iscrane = false;

            // gap2nextpart is the extra x to the GapEnd and gap2hight how far the GapEnd drops: 2
            // and 0 for types 0 and 1, 3 and 2 for type 2.
            if (firsttype == 0 || firsttype == 1)
            {
                gap2nextpart = 2;
                gap2hight = 0;
            }
            else if(firsttype == 2)
            {
                gap2nextpart = 3;
                gap2hight = 2;
            }

            // Closing a gap: with the GapStart newest at x = X, the tyhjä piece goes at X + 6. Its
            // ObstacleHight entry is 10 below it, and its BackgroundTarget is 1 lower only when
            // the gap end will drop.
            if (gap)
            {
                GameObject next = tyhjä;
                GameObject a1 = Instantiate(next, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + 6, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y + nextpart), transform.rotation);
                obstaclesInScene.Add(a1);
                if (gap2hight != 0)
                {
                    ObstacleHight[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a1.transform.position.y) - 10;
                    BackgroundTarget[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a1.transform.position.y) - 1;
                }
                else
                {
                    ObstacleHight[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a1.transform.position.y) - 10;
                    BackgroundTarget[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a1.transform.position.y);
                }
           
                gap = false;
                if (firsttype == 1)
                {
                    iscrane = true;
                }
                // Makes the GapEnd block below run later in this same call.
                gap2 = true;
            }
       
            // Crane case, traced from the tyhjä at X + 6: the crane goes at X + 6 + 2 + 1 = X + 9,
            // a second tyhjä at X + 19, and, with hightstart 2, the GapEnd at X + 19 + 2 + 2 = X +
            // 23.
            if (iscrane)
            {
                hightstart = 2;
                int loc;

                loc = Random.Range(0, Crane.Count);
                GameObject next2 = Crane[loc];

                GameObject a2 = Instantiate(next2, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + gap2nextpart + 1, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y), transform.rotation);
                obstaclesInScene.Add(a2);
                // The crane copies the height values of the piece placed before it.
                ObstacleHight[obstaclesInScene.Count - 1] = ObstacleHight[obstaclesInScene.Count - 2];
                BackgroundTarget[obstaclesInScene.Count - 1] = BackgroundTarget[obstaclesInScene.Count - 2];

                GameObject next = tyhjä;

                GameObject a32 = Instantiate(next, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + 10, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y + nextpart), transform.rotation);
                obstaclesInScene.Add(a32);
                if (gap2hight != 0)
                {

                    ObstacleHight[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a32.transform.position.y) - 10;
                    BackgroundTarget[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a32.transform.position.y) - 1;
                }
                else
                {
                    ObstacleHight[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a32.transform.position.y) - 10;
                    BackgroundTarget[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a32.transform.position.y);
                }
            }

            // Without a crane, type 0 puts the GapEnd at X + 6 + 2 = X + 8 at the same y, and type
            // 2 puts it at X + 9, 2 lower. This is the only place NewObstacleV2 adds a GapEnd, and
            // it is typed FLAT.
            if (gap2)
            {
                int loc2;
                loc2 = Random.Range(0, GapEnd.Count);
                GameObject nexte = GapEnd[loc2];

                GameObject a22 = Instantiate(nexte, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + gap2nextpart+ hightstart, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y - gap2hight), transform.rotation);
                obstaclesInScene.Add(a22);
                ObstacleTypes[obstaclesInScene.Count - 1] = FLAT;
                ObstacleHight[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a22.transform.position.y);
                BackgroundTarget[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a22.transform.position.y);
                gap2 = false;
            }


            // The chosen piece goes step after the newest piece, which after a gap is the GapEnd.
            if(direction == 1)
            {
                int part = Random.Range(0, Palaset.Count);
                // Palaset needs at least two entries for this loop to end, since lastpart starts
                // at 0.
                while(part == lastpart)
                {
                    part = Random.Range(0, Palaset.Count);
                }
                lastpart = part;

                GameObject next = Palaset[part];
                GameObject a3 = Instantiate(next, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + step, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y + nextpart), transform.rotation);
                obstaclesInScene.Add(a3);
                ObstacleHight[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a3.transform.position.y);
                BackgroundTarget[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a3.transform.position.y);
                ObstacleTypes[obstaclesInScene.Count - 1] = FLAT;             
            }
            else if (direction == 0)
            {

                int part = Random.Range(0, GapStart.Count);
                GameObject next = GapStart[part];

                GameObject a3 = Instantiate(next, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + step, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y + nextpart), transform.rotation);
                obstaclesInScene.Add(a3);
                ObstacleHight[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a3.transform.position.y);
                BackgroundTarget[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a3.transform.position.y);
                // The gap is left open here and is closed at the start of the next call.
                gap = true;
            }

            if (direction == 2)
            {
                GameObject next = null;
                int loc = 0;
                up = true;
                // If the newest piece is listed in NoObstacles or carries one of these tags, the
                // up start comes from UpStartHelp; otherwise it comes from UpStart. Contains
                // compares object references.
                if(NoObstacles.Contains(obstaclesInScene[obstaclesInScene.Count - 1]) || obstaclesInScene[obstaclesInScene.Count - 1].tag == "Up" || obstaclesInScene[obstaclesInScene.Count - 1].tag == "GapEnd" || obstaclesInScene[obstaclesInScene.Count - 1].tag == "Tasane"  || obstaclesInScene[obstaclesInScene.Count - 1].tag == "10Beer" || obstaclesInScene[obstaclesInScene.Count - 1].tag == "10")
                {
                    loc = Random.Range(0, UpStartHelp.Count);                
                    next = UpStartHelp[loc];
                }
                else
                {
                    loc = Random.Range(0, UpStart.Count);
                    next = UpStart[loc];
                }

                GameObject a3 = Instantiate(next, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + step, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y + nextpart), transform.rotation);
                obstaclesInScene.Add(a3);
                ObstacleHight[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a3.transform.position.y);
                // The background target for an up start is 3 above the piece.
                BackgroundTarget[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a3.transform.position.y) + 3;
            }

            // The Up piece sits 6 after the up start at the same y. Its height entry is 2 above it
            // and its background entry 1 above, and it is the only piece typed HIGH here. If the
            // prefab carries the Up tag, the next call raises its pieces by 4.
            if (up)
            {
                int part;
                part = Random.Range(0, Up.Count);
                GameObject next = Up[part];
                GameObject a2 = Instantiate(next, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + 6, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y), transform.rotation);
                obstaclesInScene.Add(a2);
                ObstacleHight[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a2.transform.position.y) + 2;
                BackgroundTarget[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a2.transform.position.y) + 1;
                ObstacleTypes[obstaclesInScene.Count - 1] = HIGH;
                up = false;
            }


        }
        else
        {
            GameObject next = normpalanen;
            GameObject a3 = Instantiate(next, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + step, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y + nextpart), transform.rotation);
            obstaclesInScene.Add(a3);
            ObstacleHight[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a3.transform.position.y);
            BackgroundTarget[obstaclesInScene.Count - 1] = Mathf.RoundToInt(a3.transform.position.y);
            ObstacleTypes[obstaclesInScene.Count - 1] = FLAT;
        }


    }




    /// <summary>
    /// Picks the next piece from the type of the newest entry in ObstacleTypes and places it 6
    /// after the newest piece. After RISE: a Hights piece (chance 2/9) or a Highstarts piece (4/9)
    /// at the same y, or else a Highends piece 2 lower (1/3). After FLAT or HIGHSTART, with equal
    /// chance: a Rises piece (2 higher after HIGHSTART) or a Highends piece (2 lower after FLAT).
    /// After any other code: a Flats piece.
    /// </summary>
    private void NewObstacle()
    {
        if (ObstacleTypes[obstaclesInScene.Count - 1] == RISE)
        {
            int direction = UnityEngine.Random.Range(0, 3);
            if (direction == 0 || direction == 2)
            {
                int type = UnityEngine.Random.Range(0, 3);
                if (type == 0)
                {
                    int part = UnityEngine.Random.Range(0, Hights.Count);
                    GameObject nextpart = Hights[part];

                    GameObject a2 = Instantiate(nextpart, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + 6, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y), transform.rotation);
                    obstaclesInScene.Add(a2);
                    ObstacleTypes[obstaclesInScene.Count - 1] = HIGH;
                    ObstacleHight[obstaclesInScene.Count] = Mathf.RoundToInt(a2.transform.position.y + 2);
                }
                else if (type == 1 || type == 2)
                {
                    int part = UnityEngine.Random.Range(0, Highstarts.Count);
                    GameObject nextpart = Highstarts[part];

                    GameObject a2 = Instantiate(nextpart, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + 6, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y), transform.rotation);
                    obstaclesInScene.Add(a2);
                    ObstacleTypes[obstaclesInScene.Count - 1] = HIGHSTART;
                    ObstacleHight[obstaclesInScene.Count] = Mathf.RoundToInt(a2.transform.position.y + 2);
                }
            }
            else if (direction == 1)
            {
                int part = UnityEngine.Random.Range(0, Highends.Count);
                GameObject nextpart = Highends[part];

                GameObject a2 = Instantiate(nextpart, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + 6, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y - 2), transform.rotation);
                obstaclesInScene.Add(a2);
                ObstacleTypes[obstaclesInScene.Count - 1] = HIGHEND;
                ObstacleHight[obstaclesInScene.Count] = Mathf.RoundToInt(a2.transform.position.y + 2);
            }
        }
        else if (ObstacleTypes[obstaclesInScene.Count - 1] == FLAT || ObstacleTypes[obstaclesInScene.Count - 1] == HIGHSTART)
        {
            int hight = 0;
            if (ObstacleTypes[obstaclesInScene.Count - 1] == HIGHSTART)
            {
                hight = 2;
            }

            int type = UnityEngine.Random.Range(0, 2);
            if (type == 0)
            {
                int part = UnityEngine.Random.Range(0, Rises.Count);
                GameObject nextpart = Rises[part];
                

                GameObject a2 = Instantiate(nextpart, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + 6, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y + hight), transform.rotation);
                obstaclesInScene.Add(a2);
                ObstacleTypes[obstaclesInScene.Count - 1] = RISE;
                ObstacleHight[obstaclesInScene.Count] = Mathf.RoundToInt(a2.transform.position.y);
            }
            else if (type == 1)
            {
                int hights;
                if (ObstacleTypes[obstaclesInScene.Count - 1] == HIGHSTART)
                {
                    hights = 0;
                }
                else
                {
                    hights = 2;
                }

                int part = UnityEngine.Random.Range(0, Highends.Count);
                GameObject nextpart = Highends[part];

                GameObject a2 = Instantiate(nextpart, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + 6, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y - hights), transform.rotation);
                obstaclesInScene.Add(a2);
                ObstacleTypes[obstaclesInScene.Count - 1] = HIGHEND;
                ObstacleHight[obstaclesInScene.Count] = Mathf.RoundToInt(a2.transform.position.y + 2);
            }
        }
        else
        {
            int part = UnityEngine.Random.Range(0, Flats.Count);
            GameObject nextpart = Flats[part];

            GameObject a3 = Instantiate(nextpart, new Vector2(obstaclesInScene[obstaclesInScene.Count - 1].transform.position.x + 6, obstaclesInScene[obstaclesInScene.Count - 1].transform.position.y), transform.rotation);
            obstaclesInScene.Add(a3);
            ObstacleTypes[obstaclesInScene.Count - 1] = FLAT;
            ObstacleHight[obstaclesInScene.Count] = Mathf.RoundToInt(a3.transform.position.y);
        }
    }
}
