/*
 * Fires a UnityEvent at a fixed interval from time fed in through Tick; a start delay is stored as
 * negative elapsed time.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class Ticker
{
    public float interval = 0;
    public float tick = 0;
    public UnityEvent onTick = new UnityEvent();
    public Ticker() {}
    public Ticker(float interval) { this.interval = interval; }
    public Ticker(float interval, float delay)
    {
        this.interval = interval;
        this.tick = -delay;
    }
    public void Tick(float timeDelta)
    {
        tick += timeDelta;
        // Fires at most once per call and carries the overshoot: with interval 1 and tick 0.9, a
        // delta of 0.3 gives tick 0.2 and one fire.
        if (tick >= interval)
        {
            tick -= interval;
            if (onTick != null) onTick.Invoke();
        }
    }
}
public static class TickerUtils
{
    public static void DelayTick(this Ticker ticker, float delay)
    {
        ticker.tick -= delay;
    }
    public static void Restart(this Ticker ticker)
    {
        ticker.tick = 0;
    }
}
