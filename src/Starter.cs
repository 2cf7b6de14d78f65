using UnityEngine;

/// <summary>
/// The "click to start" of the game scene: the first Space press, mouse click or touch sets Starta,
/// and it stays set.
/// </summary>
public class Starter : MonoBehaviour
{
    public bool Starta;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0) || Input.touchCount > 0)
        {
            Starta = true;
        }
    }
}
