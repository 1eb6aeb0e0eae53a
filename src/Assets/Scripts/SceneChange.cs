using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChange : MonoBehaviour
{
    public GameObject main;
    public GameObject GameHelp;
    public int flag = 0;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The first key hides the title and the second hides the help and loads the game. Once
        // flag is 2, key presses do nothing.
        if (Input.anyKeyDown)
        {
            if(flag == 0)
            {
                main.SetActive(false);
                flag++;
            }
            else if(flag == 1)
            {
                GameHelp.SetActive(false);
                flag++;
                SceneManager.LoadScene("SampleScene", LoadSceneMode.Single);
            }

        }
    }
}
