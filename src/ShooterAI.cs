using UnityEngine;

/// <summary>
/// A very basic behaviour meant for testing which maintains a distance and smoothly
/// targets the player character.
/// 
/// Attacks with a few seconds cooldown.
/// </summary>
public class ShooterAI : EnemyBehaviour
{
	[Header("Attack")]
	public Ticker  attack             = new Ticker(2);
	public float   maxRandAttackDelay = 1.4f;

	[Header("Targeting")]
	public float   smoothDamp    = 0.4f;
	public Vector3 velocity;

	[Header("Distancing")]
	public Ticker  changePos    = new Ticker(5);
	public float   distance    = 5;
	public Vector3 delta;

	private void Start ()
	{
		attack.onTick.AddListener(Attack);
		changePos.onTick.AddListener(ChangePos);
	}

	private void Update ()
	{
		if (Singleton<PlayerManager>.I.unit != null)
		{
			// Don't rage on my buddy, yo!
			if (isPlayerControlled)
				return;

			// Tick clocks
			attack.Tick(Time.deltaTime);
			// ChangePos reads the player unit, so it only ticks inside this null check.
			changePos.Tick(Time.deltaTime);

			// Attack
			var p = Singleton<PlayerManager>.I.unit;
			unit.lookTarget = look;
			unit.moveTarget = follow;
			// SmoothDamp eases aim toward the player so shots lag behind a moving target.
			look.position = Vector3.SmoothDamp(look.position, p.transform.position,
				ref velocity, smoothDamp);
		}
	}

	public void Attack ()
	{
		unit.Attack();
		TickerUtils.DelayTick(attack, Random.value * maxRandAttackDelay);
	}

	public void ChangePos ()
	{
		delta   = default;
		delta.x = Random.value;
		// delta lies on a unit quarter circle, then is scaled, e.g. x 0.6 gives z 0.8 and with
		// distance 5 an offset of (3, 0, 4).
		delta.z = Mathf.Sqrt(1 - delta.x * delta.x);
		delta *= distance;

		var p = Singleton<PlayerManager>.I.unit;
		follow.position = p.transform.position + delta;
	}
}
