using UnityEngine;

public class RecycleRegion : MonoBehaviour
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
        // Any collider touching this region is destroyed and counted as one point.
        Destroy(collision.gameObject);
        ShitCount.instance.GetScore(1);
    }

}
