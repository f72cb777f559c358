// Stand-in for vp_Timer (VisionPunk's timer script): runs callbacks after a delay on scaled game time (Time.time),
// once or repeatedly, from a hidden "[vp_Timer]" object's Update.
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();

    public class Handle { } // accepted by In; no caller cancels through one

    class Event
    {
        public Callback callback;
        public float dueTime, interval;
        public int iterationsLeft; // 0 = forever
        public bool cancelled;
    }

    static readonly List<Event> events = new List<Event>();
    static vp_Timer driver;

    public static void In(float delay, Callback callback, Handle timerHandle = null)
    {
        In(delay, callback, 1);
    }

    // iterations 0 or less: repeat every 'delay' for ever
    public static void In(float delay, Callback callback, int iterations)
    {
        if (driver == null) // first use, or the world holding the driver was torn down
        {
            events.Clear();
            driver = new GameObject("[vp_Timer]").AddComponent<vp_Timer>();
        }
        events.Add(new Event { callback = callback, dueTime = Time.time + delay, interval = delay, iterationsLeft = Mathf.Max(0, iterations) });
    }

    // Cancels every pending timer whose callback method has this name, on any object.
    public static void CancelAll(string methodName)
    {
        foreach (Event e in events)
            if (e.callback.Method.Name == methodName) e.cancelled = true;
    }

    void Update()
    {
        float now = Time.time;
        foreach (Event e in events.ToArray())
        {
            if (e.cancelled || now < e.dueTime) continue;
            if (e.iterationsLeft > 0 && --e.iterationsLeft == 0) e.cancelled = true;
            else e.dueTime += e.interval;
            e.callback();
        }
        events.RemoveAll(e => e.cancelled);
    }
}
