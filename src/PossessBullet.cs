/*
 * Flies a possession shot forward at bulletSpeed and releases it to Pool when lifeTicker, built
 * with stayTime, fires. Hitting an Enemy-layer object hands the current player's weapon to the
 * enemy side and records that object in PossessionManager.possessed; other contacts are ignored.
 */
using UnityEngine;

public class PossessBullet : MonoBehaviour
{
	[SerializeField]
	private float stayTime = 5f;

	//Travels wherever the player is facing and expires after stayTime
	public float bulletSpeed = 10f;

	private Ticker lifeTicker;
	private Vector3 startingPosition;
	private Rigidbody rb;

	private void Awake()
	{
		startingPosition = transform.position;
		rb = GetComponent<Rigidbody>();
		lifeTicker = new Ticker(stayTime);
		lifeTicker.onTick.AddListener(Expire);
	}

	private void FixedUpdate()
	{
		var t = Time.deltaTime * bulletSpeed;
		transform.position = Vector3.MoveTowards(transform.position, transform.position + transform.forward, t);
	}

	private void Update()
	{
		//To make projectile disappear after stayTime
		lifeTicker.Tick(Time.deltaTime);
	}

	public void Expire() => Pool.Del(gameObject);

	private void OnCollisionEnter(Collision other)
	{
		// The check is by layer, so only objects on the Enemy layer can be possessed.
		if (LayerMask.NameToLayer("Enemy") == other.gameObject.layer)
		{
			Singleton<PlayerManager>.I.unit.GetComponent<BasicWeapon>().owner = Allegiance.Ownership.ENEMY;
			Singleton<PossessionManager>.I.possessed = other.gameObject;
			Expire();
		}
		else
			Physics.IgnoreCollision(other.collider, GetComponent<Collider>());
	}
}
