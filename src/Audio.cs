/*
 * Plays a jump clip on this object's AudioSource, which is fetched once in Start.
 */
using UnityEngine;

public class Audio : MonoBehaviour
{
    public AudioClip JumpSound;
    AudioSource audiosource;

    // Start is called before the first frame update
    void Start()
    {
        audiosource = GetComponent<AudioSource>();
    }

    public void Jump()
    {
        // While the source reports that it is playing, a jump stays silent, so clips never
        // overlap.
        if (audiosource.isPlaying == false)
        {
            audiosource.PlayOneShot(JumpSound);
        }
    }
    public void Dropdown()
    {

    }
    public void Drink()
    {

    }
}
