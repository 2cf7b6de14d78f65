/*
 * Bobs the item up and down by adding a sine-shaped offset to its y each frame.
 */
using UnityEngine;

public class ItemFloat : MonoBehaviour
{
    public float amplitude;
    public float speed;

    void Update()
    {
        transform.position = new Vector2(transform.position.x, transform.position.y+ ((amplitude * Mathf.Sin(speed * Time.time)) * 0.01f));
    }
}
