/*
 * Activates birds in stages from the shared SceneTimer clock: bird1 at start, bird2 once time_cnt
 * passes second_bird, and bird3 after third_bird. ResetBird leaves only bird1 active, and
 * PlayerControl calls it on restart, before the clock is zeroed.
 */
using UnityEngine;

public class CreateBird : MonoBehaviour
{
    public BirdControl bird1;
    public BirdControl bird2;
    public BirdControl bird3;
    public float second_bird= 20f;
    public float third_bird = 40f;
    
    public float start_time;
    // Start is called before the first frame update
    void Start()
    {
        bird1.gameObject.SetActive(true);
    }

    public void ResetBird()
    {
        bird1.gameObject.SetActive(true);
        bird2.gameObject.SetActive(false);
        bird3.gameObject.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        if (SceneTimer.time_cnt>second_bird)
        {
            bird2.gameObject.SetActive(true);
        }
        if (SceneTimer.time_cnt > third_bird)
        {
            bird3.gameObject.SetActive(true);
        }

    }
}
