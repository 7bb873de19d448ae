/*
 * Moves a projectile along its forward axis, keeps its sibling HealthDelta aimed at the side
 * opposing owner, and destroys it once it is over maxDistance from its spawn point or strikes that
 * side or the Environment layer.
 */
using UnityEngine;

public class BulletBehaviour : MonoBehaviour
{
	// -- CONST --
	private const string PLAYER = "Player";
	private const string ENEMY = "Enemy";

	[SerializeField]   
	private float bulletSpeed  = 10f;
	[SerializeField]
	private float maxDistance = 50f;

	private Vector3 startingPosition;
	
	public Allegiance.Ownership owner;
	private HealthDelta lethality;

	private void Awake()
	{
		owner = Allegiance.Ownership.NONE;
		startingPosition = transform.position;
		lethality = GetComponent<HealthDelta>();
	}

	private void FixedUpdate()
	{
		// In FixedUpdate Time.deltaTime is the fixed step, so at speed 10 and a 0.02 step the
		// bullet advances 0.2 units per physics step.
		var t = Time.deltaTime * bulletSpeed;
		transform.position = Vector3.MoveTowards(transform.position, transform.position + transform.forward, t);
	}

	private void Update()
	{
		// Reassigned every frame so a bullet whose owner is flipped by ForceField starts hurting
		// the other side; NONE leaves the mask unchanged.
		if(owner == Allegiance.Ownership.PLAYER)
			lethality.affects = LayerMask.GetMask(ENEMY);
		else if (owner == Allegiance.Ownership.ENEMY)
			lethality.affects = LayerMask.GetMask(PLAYER);

		if(Vector3.Distance(transform.position, startingPosition) > maxDistance)
			Expire();
	}

	public void Expire() => Destroy(gameObject);


	void OnCollisionEnter(Collision other)
	{
		if (owner == Allegiance.Ownership.ENEMY)
		{
			if (LayerMask.NameToLayer(PLAYER) == other.gameObject.layer)
			{
				Expire();
			}
			else if (other.gameObject.layer == LayerMask.NameToLayer("Environment"))
			{
				Expire();
			}
			else
			{
				// Any other contact is ignored for this collider pair from now on, so the bullet
				// passes through it.
				Physics.IgnoreCollision(other.collider, GetComponent<Collider>());
			}
		}
		else if (owner == Allegiance.Ownership.PLAYER)
		{
			if (LayerMask.NameToLayer(ENEMY) == other.gameObject.layer)
			{
				Expire();
			}
			else if (other.gameObject.layer == LayerMask.NameToLayer("Environment"))
			{
				Expire();
			}
			else
			{
				Physics.IgnoreCollision(other.collider, GetComponent<Collider>());
			}
		}
	}
}
