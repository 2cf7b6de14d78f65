/*
 * Handles the in-game score UI and restart. It loads and shows the stored best score, switches the
 * menu to gameplay UI once the game starts, and hides the score on death. On a tap or Space after
 * death, it fades to black before asking the level manager to reload. NewScore saves and displays
 * any new best.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class HighscoreManager : MonoBehaviour
{
    public TextMeshProUGUI Score;
    public TextMeshProUGUI bestscore;
    public GameObject Mainscore;

    int highscore;
    private Starter starter;
    public GameObject Menuicon;
    public GameObject Exit;
    public GameObject Settings;
    public GameObject clickText;
    PlayerMovement PM;
    LevelManagement LM;
    public Animator FadeAnim;
    public Image Black;

    bool uiswitched = false;

    void Start()
    {
        starter = GameObject.Find("Starter").GetComponent<Starter>();
        highscore = PlayerPrefs.GetInt("Highscore", 0);
        bestscore.text = highscore.ToString();
        PM = GameObject.Find("Player").GetComponent<PlayerMovement>();
        LM = GameObject.Find("Levelmanager").GetComponent<LevelManagement>();
    }
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.S))
        {
            // S toggles the score panel, but death hides it again later in the same frame.
            if(Mainscore.activeSelf)
            {
                Mainscore.SetActive(false);
            }
            else
            {
                Mainscore.SetActive(true);
            }
        }
        // && binds tighter than ||, so this means Space or a fresh first touch, each only when the
        // player is dead and LM.lir is true.
        if (Input.GetKeyDown(KeyCode.Space) && PM.death == true && LM.lir == true || Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Began && PM.death == true && LM.lir == true)
        {
            StartCoroutine("Fade");
        }
        if (PM.death == true)
        {
            Mainscore.SetActive(false);
        }

        // uiswitched makes the game-start UI switch happen only once per scene load.
        if (starter.Starta == true && PM.death == false&& uiswitched == false)
        {  
            uiswitched = true;
            Mainscore.SetActive(true);
            Settings.SetActive(false);
            Exit.SetActive(false);
            clickText.SetActive(false);
            

        }
        if(Input.GetKeyDown(KeyCode.R))
        {
            // R clears the stored best to 0 and refreshes the label.
            highscore = 0;
            PlayerPrefs.SetInt("Highscore", highscore);
            bestscore.text = highscore.ToString();
        }
    }


    public void NewScore(int Score)
    {
        if (Score> highscore)
        {
            highscore = Score;
            

            PlayerPrefs.SetInt("Highscore", highscore);

            bestscore.text = highscore.ToString();

        }
    }
    IEnumerator Fade()
    {
        FadeAnim.SetBool("Fade", true);

        // Waits until the black image's alpha is exactly 1, so the level loads only after the fade
        // completes.
        yield return new WaitUntil(() => Black.color.a == 1);
        LM.LoadLevel();
    }

}
