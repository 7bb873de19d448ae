using UnityEngine;

/// <summary>
/// Event handling for health updates.
/// </summary>
[System.Serializable]
public struct HealthUpdateEvent
{
	public Health health;
	public float prevHp;

	/// <summary>
	/// Raw delta value as requested, before the resulting value is clamped.
	/// </summary>
	public float rawDelta;

	public float hp => health.hp;
	/// <summary>
	/// Delta value which is clamped to the max hit points.
	/// </summary>
	public float delta => hp - prevHp;
}

/// <summary>
/// Health entity which regenerates over time.
/// </summary>
public class Health : MonoBehaviour
{
	[Header("State")]
	public bool alive = true;
	public float maxHp = 100;
	public float hp = 100;

	[Header("Regeneration")]
	public Ticker  regen   = new Ticker(1);
	public float   hpRegen = 1;

	[Header("Invulnerability")]
	[SerializeField]
	private float invulTime        = 3f;
	private bool  invulnerable     = true;
	private Ticker invulTicker;

	public Allegiance.Ownership owner;

	private void Awake ()
	{
		invulTicker = new Ticker(invulTime);
		invulTicker.onTick.AddListener(DropInvul);
	}

	private void Start ()
	{
		regen.onTick.AddListener(() => ChangeHealth(hpRegen));
		// Applying the current hp as a delta pushes a first HealthUpdateEvent out, but only once
		// invulnerability has dropped; while invulnerable hp stays put and nothing fires.
		ChangeHealth(hp);
	}

	private void Update ()
	{
		// Dead entities stop both regeneration and the invulnerability countdown, so a dead Health
		// never leaves its invulnerable state on its own.
		if (!alive)
			return;

		// Accumulate health gradually
		regen.Tick(Time.deltaTime);

		// Tick away invulnerability bonus
		if (invulnerable)
			invulTicker.Tick(Time.deltaTime);
	}

	private void DropInvul() => invulnerable = false;

	/// <summary>
	/// Performs change health.
	/// Also handles death and capping at max hit points.
	/// </summary>
	/// <param name="delta"></param>
	public void ChangeHealth (float delta)
	{
		var hpOld = hp;

		// While invulnerable every delta is ignored, healing as well as damage, yet the death
		// check below still runs on the unchanged hp.
		if (!invulnerable)
			// Apply change
			hp += delta;
		
		// Death check
		if (hp <= 0)
		{
			// Update kill count
			if (owner == Allegiance.Ownership.ENEMY)
				Singleton<PlayerManager>.I.IncrementKills();
			else if (owner == Allegiance.Ownership.PLAYER)
				Singleton<PlayerManager>.I.Reset();
			
			// Dead
			alive   =  false;
			hp      =  0;
			var ev = new DeathEvent
			{
				health = this
			};
			// Fired both on this object and globally, so local listeners such as corpse spawning
			// and global ones both hear it.
			Event.Of<DeathEvent>.Execute(gameObject, ev);
			Event.Of<DeathEvent>.Execute(ev);
			return;
		}
		
		// Cap at max hit points
		if (hp > maxHp)
			hp = maxHp;

		// Update event, if the value changed
		if (!Mathf.Approximately(hpOld, hp))
		{
			var ev = new HealthUpdateEvent
			{
				health  = this,
				prevHp  = hpOld,
				rawDelta = delta
			};
			Event.Of<HealthUpdateEvent>.Execute(gameObject, ev);
			Event.Of<HealthUpdateEvent>.Execute(ev);
		}
	}

}
