/*
 * Lazily resolved single instance per component type: the first read finds an existing component
 * in the scene, or creates a GameObject to host one, and caches the result.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    /// <summary> Singleton instance </summary>
    public static T _RawInstance;

    /// <summary> Check if singleton instance exists </summary>
    public static bool HasInstance => _RawInstance;

    /// <summary> Singleton instance (lazy init) </summary>
    public static T I
    {
        get
        {
            // This is Unity's null check, so a destroyed instance counts as missing and starts a
            // new search.
            if (_RawInstance) return _RawInstance;
            var instances = FindObjectsOfType<T>();
            if (instances.Length == 0)
            {
                Debug.LogWarning($"Singleton<{typeof(T).FullName}> has no instance: Initializing new GameObject");

                var obj = new GameObject(typeof(T).FullName);
                try
                {
                    _RawInstance = obj.AddComponent<T>();
                }
                catch
                {
                    Debug.LogError($"Singleton<{typeof(T).FullName}> has no instance: Failed initializing new GameObject");
                    if (obj) Destroy(obj);
                }
                // This is reached when AddComponent threw or returned no component, and the getter
                // then returns null.
                if (!_RawInstance)
                {
                    Debug.LogError($"Singleton<{typeof(T).FullName}> has no instance: All instance search and generation attempts failed");
                }
                return _RawInstance;
            }
            if (instances.Length > 1)
            {
                Debug.LogWarning($"Singleton<{typeof(T).FullName}> has {instances.Length} instances: Choosing index 0");
            }
            // Goes through the setter, so OnInstance runs for the chosen instance.
            return I = instances[0];
        }
        set
        {
            // OnInstance fires only for a non-null value that differs from the cached one, so
            // assigning the same instance again doesn't repeat it.
            if (_RawInstance != value && value) value.OnInstance();
            _RawInstance = value;
        }
    }
    protected virtual void OnInstance() { }
}
