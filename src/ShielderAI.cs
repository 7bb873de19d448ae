using UnityEngine;
/// <summary>
/// Shielder AI:
/// A behaviour for an enemy that creates a swarm/shield in front of an enemy
/// and refreshes every so often.
/// </summary>
public class ShielderAI: EnemyBehaviour
{
	[Header("Distancing")]
	public Ticker  changePos    = new Ticker(20);
	public float   minDistance = 4;
	public float   maxDistance = 13;
	
	private void Start ()
	{
		changePos.onTick.AddListener(ChangePos);
	}

	private void Update ()
	{
		if (Singleton<PlayerManager>.I.unit != null)
		{
			// Don't rage on my buddy, yo!
			if (Singleton<PlayerManager>.I.unit == unit)
				return;

			// Tick clocks
			changePos.Tick(Time.deltaTime);

			// Attack
			var p = Singleton<PlayerManager>.I.unit;
			// Every Shielder moves to the single Swarm point, so they cluster there as a shield.
			unit.moveTarget = Singleton<Swarm>.I.transform;
			unit.lookTarget = p.transform;
		}
	}

	public class Swarm : Singleton<Swarm> {}

	public void ChangePos()
	{
		var p = Singleton<PlayerManager>.I.unit;
		// Places the Swarm between the player and where the player aims, minDistance to
		// maxDistance along that direction.
		var dir = p.lookTarget.position - p.transform.position;
		var dist = Random.Range(minDistance, maxDistance);
		Singleton<Swarm>.I.transform.position = p.transform.position + dir.normalized * dist;
	}
}
