/*
 * Spawns a prefab here when EnemyManager broadcasts, then waits out a cooldown before spawning
 * again. The first spawn while PlayerManager has no unit becomes the player, with a PLAYER-owned
 * weapon; every later spawn gets an ENEMY-owned weapon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Spawner : MonoBehaviour
{
	[SerializeField] private float spawnCooldown = 5f;
	[SerializeField] private float minSpawnCD = 3f;
	[SerializeField] private float maxSpawnCD = 6f;
	[SerializeField] private List<GameObject> enemyPrefabs;

	private Ticker cooldown;
	private bool onCooldown;

	private List<GameObject> spawns;

	private void Awake()
	{
		Singleton<EnemyManager>.I.spawnEnemies += Spawn;
		// The serialized spawnCooldown is replaced by a random value between minSpawnCD and
		// maxSpawnCD, fixed for this spawner's lifetime since the ticker is built once.
		spawnCooldown = Random.Range(minSpawnCD, maxSpawnCD);
		cooldown    = new Ticker(spawnCooldown);
		onCooldown  = false;
		cooldown.onTick.AddListener(OffCooldown);
	}

	private void Update ()
	{
		if (onCooldown)
			cooldown.Tick(Time.deltaTime);
	}

	private void OffCooldown() => onCooldown = false;
	
	public void Spawn(int randomValue)
	{
		if (onCooldown)
			return;
		
		onCooldown = true;
		//to only spawn the player at the start
		
		if (Singleton<PlayerManager>.I.unit == null)
		{
			// The broadcast value picks the prefab by remainder, so 47 with three prefabs gives
			// index 2; enemyPrefabs must not be empty.
			var pU = Pool.Get(enemyPrefabs[randomValue % enemyPrefabs.Count], transform.position);
			var pUWeapon = pU.GetComponent<BasicWeapon>();
			pUWeapon.owner = Allegiance.Ownership.PLAYER;
			Singleton<PlayerManager>.I.unit = pU.gameObject.GetComponent<UnitController>();
			pUWeapon.enabled = true;
		}
		else
		{
			var eU = Pool.Get(enemyPrefabs[randomValue % enemyPrefabs.Count], transform.position);
			var eUWeapon = eU.GetComponent<BasicWeapon>();
			eUWeapon.owner = Allegiance.Ownership.ENEMY;
			eUWeapon.enabled = true;
		}
	}

	// Unlisten the delegate here (HasInstance as guard)
	private void OnDestroy()
	{
		if(Singleton<EnemyManager>.HasInstance)
			Singleton<EnemyManager>.I.spawnEnemies -= Spawn;
	}
}
