using UnityEngine;

public class BoxManager : MonoBehaviour
{
    Rigidbody2D rb;
    float Boxspeed;
    MainBoxManager BM;
    public GameObject obstacleToBePlaced;
    // Start is called before the first frame update
    void Start()
    {
        BM = GameObject.Find("Levelmanager").GetComponent<MainBoxManager>();
        rb = GetComponent<Rigidbody2D>();
        // Speed is copied again every frame in Update, so MainBoxManager changes take effect.
        Boxspeed = BM.Boxspeed;
    }
    private void FixedUpdate()
    {
        // Moves left at Boxspeed while keeping the vertical velocity gravity gives it.
        rb.velocity = new Vector2(-Boxspeed, rb.velocity.y);
    }

    // Update is called once per frame
    void Update()
    {
        Boxspeed = BM.Boxspeed;
    }
}
