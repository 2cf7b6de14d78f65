/*
 * Moves this obstacle with the player on x, to a height from the level manager's ObstacleHight
 * array plus its own starting y, which it also publishes as LevelManager.Hight. After death it
 * holds position.
 */
using UnityEngine;

public class HightDifference : MonoBehaviour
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
        ObstacleHight = LevelManager.ObstacleHight;
        originalpos = transform.position.y;
        LevelManager.Hight = originalpos;
        
    }
    
    // Update is called once per frame
    void Update()
    {
        // Re-read each frame so that a replaced array takes effect; change must index into it.
        ObstacleHight = LevelManager.ObstacleHight;
        if (LevelManager.death == true)
        {
            transform.position = new Vector2(transform.position.x, transform.position.y);
        }
        else
        {
            transform.position = new Vector2(Player.transform.position.x, ObstacleHight[change] + originalpos);
        }
    }
}
