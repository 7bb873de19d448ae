/*
 * A bullet entering this trigger with a different owner plays the deflect sound, takes this
 * field's owner and reverses direction; same-owner bullets pass.
 */
using UnityEngine;

public class ForceField : MonoBehaviour
{
	[SerializeField]
	private AudioSource deflect;
	
    public Allegiance.Ownership owner;

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.GetComponent<BulletBehaviour>())
		{
			var bullet = other.gameObject.GetComponent<BulletBehaviour>();

			if (bullet.owner != owner)
			{
				deflect.Play();
				bullet.owner = owner;
				other.gameObject.transform.forward = -other.gameObject.transform.forward;
			}
		}
	}
}
