/*
 * Creates GameObjects from a template with optional position and rotation, destroys them at once
 * or after a delay, and keeps a set of objects per template.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Pool
{
    /// <summary>
    /// Keyed by template; each template's set is created on its first request through Inactive.
    /// </summary>
    public static readonly Dictionary<GameObject, HashSet<GameObject>> inactive 
        = new Dictionary<GameObject, HashSet<GameObject>>();

    public class Able : MonoBehaviour
    {
        public GameObject template;
    }

    public static HashSet<GameObject> Inactive(GameObject template)
    {
        HashSet<GameObject> tempSet;
        if (inactive.TryGetValue(template, out tempSet))
        {
            return tempSet;
        }
        // A template's first request stores and returns a new empty set; later requests return
        // that same set.
        return inactive[template]
            = new HashSet<GameObject>();
    }

    public static GameObject Get(GameObject template, Vector3 position, Quaternion rotation)
    {
        return GameObject.Instantiate(
            template,
            position,
            rotation
            );
    }
    /// <summary>
    /// The overloads fill a missing position with the world origin and a missing rotation with
    /// Quaternion.identity.
    /// </summary>
    public static GameObject Get(GameObject template, Vector3 position)
    {
        return Get(template, position, Quaternion.identity);
    }
    public static GameObject Get(GameObject template, Quaternion rotation)
    {
        return Get(template, Vector3.zero, rotation);
    }
    public static GameObject Get(GameObject template)
    {
        return Get(template, Vector3.zero, Quaternion.identity);
    }

    public static void Del(GameObject obj)
    {
        Object.Destroy(obj);
    }
    public static void Del(GameObject obj, float delay)
    {
        // Destruction goes through DelayedAction, so it happens after delay seconds only if that
        // singleton's coroutine keeps running.
        DelayedAction.Schedule(delay, delegate { Del(obj); });
    }
}
