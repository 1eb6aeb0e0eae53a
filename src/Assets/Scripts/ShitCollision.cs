using UnityEngine;

public class ShitCollision : MonoBehaviour
{
    private GameObject player;
    public GameObject dead_audio;
    public GameObject LoseUI;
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
        // Matches by object name, so renaming the player object stops deaths.
        if (collision.collider.name == "Player")
        {
            Instantiate(dead_audio);
            player = collision.gameObject;
            PlayerControl.dead = true;
            // Stops SceneTimer as well. PlayerControl restores the scale on restart.
            Time.timeScale = 0f;
        }
    }

}
