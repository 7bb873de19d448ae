using UnityEngine;

/// <summary>
/// Cleaver AI:
/// a dynamically changing behaviour enemy that switches between in your face and out from you
/// periodicaly
/// </summary>
public class CleaverAI: EnemyBehaviour
{
	[Header("Attack")]
	public Ticker attack = new Ticker(2f);
	public float  maxRandAttackDelay = 1.4f;

	[Header("Distancing")]
	public float   awayDistance = 10f;

	public Vector3 posDelta;

	private void Start ()
	{
		attack.onTick.AddListener(Attack);
		// Phase is shared, so every Cleaver picks a new offset on the same tick.
		Singleton<Phase>.I.changePhase.onTick.AddListener(ChangePos);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		Singleton<Phase>.I.changePhase.onTick.RemoveListener(ChangePos);
	}

	private void Update ()
	{
		if (Singleton<PlayerManager>.I.unit != null)
		{
			// Don't rage on my buddy, yo!
			if (Singleton<PlayerManager>.I.unit == unit)
				return;

			// Tick clocks
			attack.Tick(Time.deltaTime);

			// Attack
			var p = Singleton<PlayerManager>.I.unit;
			// Targets are reassigned every frame because possession can change which unit is the
			// player.
			unit.moveTarget = follow;
			unit.lookTarget = p.transform;
			
			// Apply phase changes if any
			if (Singleton<Phase>.I.isAwayPhase)
				follow.position = p.transform.position + posDelta;
			else
				follow.position = p.transform.position;
		}
	}

	public void Attack ()
	{
		unit.Attack();
		// Adds a random 0..maxRandAttackDelay second delay after each attack so Cleavers do not
		// fire in step.
		TickerUtils.DelayTick(attack, Random.value * maxRandAttackDelay);
	}

	public class Phase : Singleton<Phase>
	{
		public Ticker changePhase = new Ticker(15f);

		public bool isAwayPhase = false;

		private void Start()
		{
			// Toggles between chasing the player and holding the away offset every 15 seconds.
			changePhase.onTick.AddListener(() => isAwayPhase = !isAwayPhase);
		}

		private void Update()
		{
			changePhase.Tick(Time.deltaTime);
		}
	}

	public void ChangePos ()
	{
		// Creates an offset that is always awayDistance from the player
		// Always somewhere in the positive X/Z quadrant
		float randX = Random.value*awayDistance;
		float randZ = Mathf.Sqrt(awayDistance*awayDistance - randX*randX);
		posDelta = new Vector3(randX, 0, randZ);
	}

}
