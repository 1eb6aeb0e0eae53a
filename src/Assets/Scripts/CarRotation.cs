using UnityEngine;

public class CarRotation : MonoBehaviour
{
    private Rigidbody2D rb2d;

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Spins 50 degrees per second around z, whatever the frame rate.
        transform.Rotate(0, 0, 50 * Time.deltaTime);
    }
}
