/*
 * Moves a bird toward random points inside the x_left..x_right, y_down..y_up box and spawns copies
 * of the Shit prefab on a schedule. The schedule is driven by the shared SceneTimer.time_cnt
 * clock, and every spawn is recorded in shitPool. Update fires when the clock passes nextFire and
 * then schedules the next spawn a random 1 to 3 seconds later, or 0.5 to 1 seconds once the clock
 * exceeds second_stage_time. ClearShit destroys the recorded spawns and restores the schedule;
 * PlayerControl calls it on restart.
 */
using System.Collections.Generic;
using UnityEngine;

public class BirdControl : MonoBehaviour
{
    public GameObject Shit;
    public Animator anim;
    public float second_stage_time = 12f;
    public float fireRate = 3f;      
    private float nextFire = 3f;  
    public List<GameObject> shitPool = new List<GameObject>();
    public float x_left;
    public float x_right;

    public float y_up;
    public float y_down;
    private float fireRange=1f;
    private float fireRange2 =3f;
    float x;
    float y;

    float start_time;

    Rigidbody2D rb2d;

    Vector3 targetPoint;
    // Start is called before the first frame update
    void Start()
    {
        nextFire = SceneTimer.time_cnt + fireRate;
        // Reseeds Unity's shared random generator from a new GUID hash, so target points and
        // intervals differ between runs.
        Random.InitState(System.Guid.NewGuid().GetHashCode());
        targetPoint = new Vector3(Random.Range(x_left, x_right), Random.Range(y_down, y_up), Time.deltaTime);
        rb2d = GetComponent<Rigidbody2D>();
    }

    public void ClearShit(float nextFireTime)
    {
        Debug.Log("" + shitPool.Count);
        // Spawns already destroyed elsewhere compare equal to null, so they are skipped.
        for (int i = shitPool.Count - 1; i >= 0; i--)
        {
            if (shitPool[i] != null)
            {
                Destroy(shitPool[i].gameObject);
            }

        }
        nextFire = nextFireTime;
        fireRange = 1f;
        fireRange2 = 3f;
        shitPool.Clear();

    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("system time" + SceneTimer.time_cnt +"nextFire"+ nextFire);
        if (SceneTimer.time_cnt > nextFire)
        {
            GameObject newshit = Instantiate(Shit, transform);
            // Spawned at the bird's position but detached, so it no longer follows the bird.
            newshit.transform.parent = null;
            fireRate = Random.Range(fireRange, fireRange2);
            // Adds to the previous fire time, not the current clock. For example, with nextFire 3,
            // the clock at 3.02 and a rate of 2, the next spawn is at 5.
            nextFire = nextFire + fireRate;
            shitPool.Add(newshit);
            Debug.Log("add " + shitPool.Count);
        }
        if(SceneTimer.time_cnt > second_stage_time)
        {
            fireRange = 0.5f;
            fireRange2 = 1f;
        }
       RandomMove();
    }

    private void LateUpdate()
    {
        if (transform.position.x < targetPoint.x)
        {
            anim.SetFloat("speed", 1.0f);
        }
        else
        {
            anim.SetFloat("speed", -1.0f);
        }
    }


    void RandomMove()
    {
        // MoveTowards moves at 4 units per second, and a new target is picked within 0.1 of the
        // current one.
        if (Vector3.Distance(transform.position, targetPoint) < 0.1f)
        {
            x = Random.Range(x_left, x_right);
            y = Random.Range(y_down, y_up);

            targetPoint = new Vector3(x, y, -1);
        }
        transform.position = Vector3.MoveTowards(transform.position, targetPoint, Time.deltaTime * 4f);

    }

}
