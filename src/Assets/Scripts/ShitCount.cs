/*
 * Holds the score shown in targetText through the static instance set by the first Awake.
 * RecycleRegion adds a point for each object it destroys, and PlayerControl resets the score on
 * restart.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShitCount : MonoBehaviour
{
    public static ShitCount instance;
    public int gameScore = 0;
    public Text targetText;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
        
    }
    void Update()
    {
        // While the clock is under one second, the score is zeroed but the text is left unchanged.
        if (SceneTimer.time_cnt < 1f)
        {
            gameScore = 0;
        }
    }

    public void ResetScore()
    {
        gameScore = 0;
        targetText.text = 0.ToString();
    }
    public void GetScore(int value)
    {
        gameScore += value;
        targetText.text = gameScore.ToString();
    }
}
