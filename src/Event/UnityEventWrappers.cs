/*
 * Non-generic UnityEvent subclasses, one per argument type, so Unity can serialize them and show
 * them in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Event
{
    [System.Serializable] public class GameObjectEvent : UnityEvent<GameObject> { }
    [System.Serializable] public class IntEvent : UnityEvent<int> { }
    [System.Serializable] public class FloatEvent : UnityEvent<float> { }
    [System.Serializable] public class StringEvent : UnityEvent<string> { }
}
