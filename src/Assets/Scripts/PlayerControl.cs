/*
 * Moves the player sideways with the A and D keys while the static dead flag is false. Once
 * ShitCollision sets dead and stops time, Update shows LoseUI, freezes the body and triggers the
 * death animation every frame until Space is pressed. ResetScene then restores the score, birds,
 * spawns, animator, position, time scale and shared clock.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    private Rigidbody2D rb2d;
    public float force = 6f;
    public Animator anim = null;
    public int direction;
    public static bool dead;
    public GameObject LoseUI;
    public CreateBird birdMgr;
    private Vector3 resetPosition;
    // Start is called before the first frame update

    void Start()
    {
        resetPosition = transform.position;
        LoseUI.SetActive(false);
        rb2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {       

        if (dead == false)
        {
            // A takes priority when both keys are held.
            if (Input.GetKey(KeyCode.A))
            {
                direction = -1;
            }
            else if (Input.GetKey(KeyCode.D)) //else 最後執行
            {
                direction = 1;
            }
            else
            {
                direction = 0;
            }

            rb2d.velocity = new Vector2(force * direction, rb2d.velocity.y);
            anim.SetFloat("speed", rb2d.velocity.x);
        }

        else if (dead == true)
        {
            LoseUI.SetActive(true);
            rb2d.bodyType = RigidbodyType2D.Static;

            anim.SetTrigger("dead");

            if (Input.GetKeyDown(KeyCode.Space))
            {
                ResetScene();
            }
        }
    }

    void ResetScene()
    {
        ShitCount.instance.ResetScore();
        birdMgr.ResetBird();
        // The first fire times are set on the clock that Init restarts from zero, just after each
        // bird's default activation time.
        birdMgr.bird1.ClearShit(3);
        birdMgr.bird2.ClearShit(22);
        birdMgr.bird3.ClearShit(41);
        anim.ResetTrigger("dead");
        anim.ResetTrigger("live");
        // Turning the animator's object off and on returns it to its default state.
        anim.gameObject.SetActive(false);
        anim.gameObject.SetActive(true);
        transform.position = resetPosition;
        // Undoes the zero time scale set on death, using the value SceneTimer captured at Start.
        Time.timeScale = SceneTimer.time_scale;
        dead = false;
        LoseUI.SetActive(false);
        rb2d.bodyType = RigidbodyType2D.Dynamic;
        SceneTimer.m_Instance.Init();
    }
}
