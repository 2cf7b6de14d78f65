/*
 * Keeps this background level with the player on x, at a height taken from the level manager's
 * BackgroundTarget array plus the platform's starting y. After death it holds its current
 * position.
 */
using UnityEngine;

public class BackgroudManageri : MonoBehaviour
{
    LevelManagement LevelManager;
    int[] ObstacleHight;
    float originalpos;
    public int change;
    GameObject Player;
    void Start()
    {
        Player = GameObject.Find("Player");
        LevelManager = GameObject.Find("Levelmanager").GetComponent<LevelManagement>();
        ObstacleHight = LevelManager.BackgroundTarget;
        originalpos = GameObject.Find("platform").transform.position.y;

    }
    // Update is called once per frame
    void Update()
    {
        ObstacleHight = LevelManager.BackgroundTarget;
        if (LevelManager.death == true)
        {
            transform.position = new Vector2(transform.position.x, transform.position.y);

        }
        else
        {
            // change selects the array entry and must be a valid index; for example, an entry of 3
            // with the platform starting at -2 puts y at 1.
            transform.position = new Vector2(Player.transform.position.x, ObstacleHight[change] + originalpos);
        }
        
    }
}
