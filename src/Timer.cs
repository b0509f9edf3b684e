using UnityEngine;

public enum TimerNotification
{
    COMPLETED
}

/// <summary>
/// Counts a duration in real time, so it runs while the game is paused, and notifies when it is
/// complete
/// </summary>
public class Timer
{
    public delegate void TimerEventHandler(TimerNotification message);
    public event TimerEventHandler Notified;

    float duration;
    float startTime;
    bool running;
    bool repeat;
    bool notified;

    /// <summary>
    /// autoStart starts the timer at once; otherwise it waits for Start
    /// </summary>
    public Timer(float duration, bool autoStart)
    {
        this.duration = duration;
        if (autoStart)
        {
            Start(false);
        }
    }

    /// <summary>
    /// Starts the timer from zero; a repeating timer starts over each time it completes
    /// </summary>
    public void Start(bool repeat)
    {
        this.repeat = repeat;
        startTime = Time.realtimeSinceStartup;
        running = true;
        notified = false;
    }

    /// <summary>
    /// The share of the duration that has passed, 0 to 1. The first time it finds the timer
    /// complete it raises Notified.
    /// </summary>
    public float GetCompletion()
    {
        if (!running)
        {
            return 0;
        }

        float completion = Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / duration);
        if (completion >= 1 && !notified)
        {
            notified = !repeat;
            if (repeat)
            {
                startTime = Time.realtimeSinceStartup;
            }
            if (Notified != null)
            {
                Notified(TimerNotification.COMPLETED);
            }
        }
        return completion;
    }
}
