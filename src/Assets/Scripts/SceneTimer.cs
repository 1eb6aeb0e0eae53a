/*
 * Keeps the shared game clock in the static time_cnt, which other scripts read to schedule birds,
 * spawns and resets. At fixed clock thresholds it plays one-shot sounds by instantiating prefabs,
 * and static flags make each sound fire once per run. It also toggles the warning object through
 * warning_step 0 to 4. Init clears the clock and flags, and Start stores the instance and the
 * starting Time.timeScale for PlayerControl's restart.
 */
using UnityEngine;

public class SceneTimer : MonoBehaviour
{
    public static float time_cnt;
    static bool warning_flag;
    static bool warning_flag2;
    static bool bird_flag;
    static bool bird_flag2;
    public static float time_scale;
    static int warning_step;
    public GameObject warning;
    public GameObject warning_sound;
    public GameObject bird_sound;
    public static SceneTimer m_Instance;
    // Start is called before the first frame update
    void Start()
    {
        m_Instance = this;
        time_scale = Time.timeScale;
        Init();
        warning.SetActive(false);
        
    }
    

    // Update is called once per frame
    void Update()
    {

        // Time.deltaTime is scaled, so the clock stops while timeScale is 0.
        time_cnt = time_cnt + Time.deltaTime;

        if (time_cnt > 15f && warning_flag == false)
        {
            Instantiate(warning_sound);
            warning_flag = true;

        }
        if(time_cnt > 35f && warning_flag2 == false)
        {
            Instantiate(warning_sound);
            warning_flag2 = true;
        }
        if (time_cnt > 19f && bird_flag == false)
        {
            Instantiate(bird_sound);
            bird_flag = true;

        }
        if (time_cnt > 39f && bird_flag2 == false)
        {
            Instantiate(bird_sound);
            bird_flag2 = true;
        }
        // The warning is shown from 15 to 21 and again from 35 to 42. Because these checks run in
        // order, a single large time jump can advance several steps in one frame.
        if (time_cnt > 15f && warning_step == 0 )
        {
            warning.SetActive(true);
            warning_step = warning_step + 1;
        }
        if (time_cnt > 21f && warning_step == 1)
        {
            warning.SetActive(false);
            warning_step = warning_step + 1;
        }
        if (time_cnt > 35f && warning_step == 2)
        {
            warning.SetActive(true);
            warning_step = warning_step + 1;
        }
        if(time_cnt > 42f && warning_step == 3)
        {
            warning.SetActive(false);
            warning_step = warning_step + 1;
        }
    }

    public void Init()
    {
        warning_flag = false;
        warning_flag2 = false;
        bird_flag = false;
        bird_flag2 = false;
        time_cnt = 0f;
        warning_step = 0;
        warning.SetActive(false);
    }
    
    public float Gettime()
    {
        return time_cnt;
    }

}
