using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down at 60 a second, so 12000 is 200 seconds, and shows what is left as mm:ss.
/// </summary>
public class Timer : MonoBehaviour
{
    [SerializeField] private Text timerText;
    private float timeLeft;
    private bool running;

    void Update()
    {
        if (running)
        {
            timeLeft = Mathf.Max(0, timeLeft - 60 * Time.deltaTime);
            // It stops at zero.
            running = timeLeft > 0;
            ShowTime();
        }
    }

    public void StartTimer(float value)
    {
        timeLeft = value;
        running = true;
        ShowTime();
    }

    public void StopTimer()
    {
        running = false;
    }

    void ShowTime()
    {
        int seconds = Mathf.CeilToInt(timeLeft / 60);
        timerText.text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }
}
