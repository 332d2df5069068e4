/*
 * Counts a turn down from timerTime, which GameManager.SetDifficulty sets. Each frame while it
 * runs, UIManager shows the whole seconds left; at 0 it stops there.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    [HideInInspector]
    public float timerTime;

    private float timeLeft;
    private bool isRunning = false;

    /// <summary>
    /// Starts the countdown again from timerTime, also when a pass draws a new word.
    /// </summary>
    public void LaunchTimer()
    {
        timeLeft = timerTime;
        isRunning = true;
    }

    public void StopTimer()
    {
        isRunning = false;
    }

    void Update()
    {
        if (isRunning)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                timeLeft = 0;
                isRunning = false;
            }
            UIManager.Instance.UpdateTimer(((int)timeLeft).ToString());
        }
    }
}
