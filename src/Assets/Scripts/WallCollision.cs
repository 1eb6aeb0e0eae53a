using UnityEngine;

public class WallCollision : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if( collision.collider.tag == "Bird")
        {
            Rigidbody2D rb2d = collision.gameObject.GetComponent<Rigidbody2D>();
            Debug.Log("hit");
            // Reverses and doubles the horizontal speed of anything tagged Bird and keeps its
            // vertical speed. For example, 1.5 becomes -3.
            rb2d.velocity = new Vector2(rb2d.velocity.x*-2f, rb2d.velocity.y);
        }
    }
}
