/*
 * Adds delta to the Health of what it touches: collisions need the other layer set in affects,
 * trigger entries only a layer differing from this object's.
 */
using UnityEngine;

/// <summary>
/// Modifies colliding health entities.
/// </summary>
public class HealthDelta : MonoBehaviour
{
    public LayerMask affects;
    public float delta;

    void OnCollisionEnter (Collision other)
    {
        // Layer 8, for example, is bit 256 and must be set in affects.value.
        if (((1 << other.gameObject.layer) & affects.value) != 0 && other.gameObject.GetComponent<Health>())
	        other.gameObject.GetComponent<Health>().ChangeHealth(delta);
    }

    void OnTriggerEnter (Collider other)
    {
	    if (gameObject.layer != other.gameObject.layer && other.gameObject.GetComponent<Health>())
		    other.gameObject.GetComponent<Health>().ChangeHealth(delta);
    }
}
