/*
 * On Start, gives each listed rigidbody one impulse blast from this object's position; bodies
 * beyond explosionRadius get no force, and explosionLift adds upward push.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorpseExplosion : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
		foreach(var rb in rigidbodies)
		{
			rb.AddExplosionForce(explosionForce, transform.position, explosionRadius, explosionLift, ForceMode.Impulse);
		}
	}
    public List<Rigidbody> rigidbodies;
	public float explosionForce = 100f;
	public float explosionRadius = 3f;
	public float explosionLift = 2f;
}
