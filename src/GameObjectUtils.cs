using UnityEngine;

public static class GameObjectUtils
{
    /// <summary>
    /// Returns the existing component, adding one only if none is present.
    /// </summary>
    public static T GetOrAddComponent<T>(this GameObject obj) where T : Component
    {
        var component = obj.GetComponent<T>();
        if (!component)
        {
            component = obj.AddComponent<T>();
        }
        return component;
    }


    // Checks if passed in layerIndex is contained in the mask. Example usage (foo.AllowedLayer(10))
    public static bool AllowedLayer(this LayerMask mask, int layerIndex) => 1 << layerIndex == (1 << layerIndex & mask.value);
}
