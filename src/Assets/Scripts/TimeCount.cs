/*
 * Counts down from 60 once per second through InvokeRepeating, starting one second after Start,
 * and shows the value in time_UI. At zero it stops repeating, shows targetUI and sets timeScale to
 * 0. Update puts the count back to 60 while the shared clock is under half a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCount : MonoBehaviour
{
    public Text time_UI;
    public int time_int = 60;
    public GameObject targetUI;
    private void Start()
    {
        targetUI.SetActive(false);
        InvokeRepeating("Timer", 1, 1);
    }

    private void Update()
    {
        if (SceneTimer.time_cnt < 0.5f)
        {
            time_int = 60;
        }

    }

    void Timer()
    {
        time_int--;
        time_UI.text = time_int + "";
        if (time_int <= 0)
        {
            CancelInvoke("Timer");
            targetUI.SetActive(true);
            Time.timeScale = 0f;
        }
    }

}
