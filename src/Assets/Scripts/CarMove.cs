using UnityEngine;

public class CarMove : MonoBehaviour
{
    private Rigidbody2D rb2d;
    private SpriteRenderer spr;
    public bool flag;
    public int a;

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        spr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (flag == true)
        {
            // Counts frames, so alpha rises 0.01 every tenth frame. At 60 fps that is 0.06 per
            // second.
            a++;
            if (a % 10 == 0)
            {
                Color temp = spr.color;
                temp.a = temp.a + 0.01f;
                spr.color = temp;
            }
        }
        // Velocity is overwritten every frame, so the car keeps moving right at 1 unit/s.
        rb2d.velocity = new Vector2(1f, 0f);
    }
}
