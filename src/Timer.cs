using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts a test's time up, or a level's time down; at 0 the level ends.
/// </summary>
public class Timer : MonoBehaviour
{
    public Text timerText;

    float _time;
    bool running;
    bool countDown;

    /// <summary>
    /// The time as "mm:ss".
    /// </summary>
    public string curStrTime
    {
        get { return string.Format("{0:00}:{1:00}", (int)_time / 60, (int)_time % 60); }
    }

    public void RunTimer()
    {
        Run(0, false);
    }

    public void RunTimerLevel(float seconds)
    {
        Run(seconds, true);
    }

    public void EndTimer()
    {
        running = false;
    }

    void Run(float start, bool down)
    {
        _time = start;
        countDown = down;
        running = true;
        timerText.text = curStrTime;
    }

    void Update()
    {
        if (!running)
            return;
        _time += countDown ? -Time.deltaTime : Time.deltaTime;
        if (countDown && _time <= 0)
        {
            _time = 0;
            EndTimer();
            GameManager.Instance.levelModeObj.ShowGameOver(true);
        }
        timerText.text = curStrTime;
    }
}
