/*
 * Pushes a spawned object with a constant force chosen once at Start, between -100 and 100
 * horizontally and between -2 and 5 vertically, and applies it every physics step.
 */
using UnityEngine;

public class ShitMove : MonoBehaviour
{
    private Rigidbody2D rb2d;
    private float force_x;
    private float force_y;


    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();

        force_x = Random.Range(-100f, 100f);
        force_y = Random.Range(-2f, 5f);


    }

    private void FixedUpdate()
    {
        rb2d.AddForce(new Vector3(force_x, force_y, 0f));

    }

}
