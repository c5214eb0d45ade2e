using System.Collections.Generic;

/// <summary>
/// Advances every registered Timer once per physics step, so paused time (timeScale 0) stops them.
/// </summary>
public class TimeCenter : MonoSingleton<TimeCenter>
{
    private List<Timer> timers = new List<Timer>();

    public static void AddTimer(Timer timer)
    {
        Instance().timers.Add(timer);
    }

    public static void RemoveTimer(Timer timer)
    {
        if (instance != null)
        {
            instance.timers.Remove(timer);
        }
    }

    private void FixedUpdate()
    {
        // Over a copy, since an OnEnd may add, restart or cancel timers.
        foreach (Timer timer in timers.ToArray())
        {
            timer.Update();
        }
    }
}
