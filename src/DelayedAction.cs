/*
 * Runs a callback after a delay in seconds, using a coroutine hosted on the singleton instance.
 */
using System.Collections;
using UnityEngine.Events;
using UnityEngine;

public class DelayedAction : Singleton<DelayedAction>
{
    static IEnumerator Schedule0(float delay, UnityAction act)
    {
        yield return new WaitForSeconds(delay);
        act();
    }
    public static void Schedule(float delay, UnityAction act)
    {
        I.StartCoroutine(Schedule0(delay, act));
    }
}
