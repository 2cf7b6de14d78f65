/*
 * Tracks a best score stored in PlayerPrefs under "Highscore". It shows the saved value, hides the
 * menu icons and shows the score once the starter begins the game, and lets R wipe the score.
 */
using System.Collections.Generic;
using UnityEngine;

using TMPro;

public class Highscore : MonoBehaviour
{
    public TextMeshProUGUI Score;
    public TextMeshProUGUI bestscore;
    public GameObject Mainscore;
    public List<GameObject> MenuIcons;

    int highscore;
    private  Starter starter;
    // Start is called before the first frame update
    void Start()
    {
        starter = GameObject.Find("Starter").GetComponent<Starter>();
        highscore = PlayerPrefs.GetInt("Highscore", 0);
        bestscore.text= highscore.ToString();
    }
    // Update is called once per frame
    void Update()
    {

        // Runs every frame while started, so any icon re-enabled elsewhere is hidden again.
        if (starter.Starta == true )
        {
            for (int i = 0; i < MenuIcons.Count; i++)
            {
                MenuIcons[i].SetActive(false);
            }
            Mainscore.SetActive(true);
        }
        if(Input.GetKeyDown(KeyCode.R))
        {
            Reset();
        }
    }
    public void NewScore(int Score)
    {
        // Only a strictly higher score is saved; the bestscore label is set only by Start and
        // Reset.
        if (Score> highscore)
        {
            highscore = Score;
            PlayerPrefs.SetInt("Highscore", highscore);
        }
    }
    public void Reset() 
    {
        highscore = 0;
        PlayerPrefs.SetInt("Highscore", highscore);
        bestscore.text = highscore.ToString();
    }
}
