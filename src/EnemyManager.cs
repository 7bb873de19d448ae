/*
 * Sends one random integer to every Spawn subscriber each frame while the player is alive, leaving
 * rate limits to subscribers; liveness follows PlayerManager's playerDeath and playerLive.
 */
using UnityEngine;

/// <summary>
/// Handles enemy spawning and prompts respective enemies spawning from a pool.
/// </summary>
public class EnemyManager : Singleton<EnemyManager>
{
	public delegate void SpawnEnemies(int randomValue);

	public SpawnEnemies spawnEnemies;
	private bool isPlayerAlive = true;

	private void Awake ()
	{
		Singleton<PlayerManager>.I.playerDeath += OnPlayerDeath;
		Singleton<PlayerManager>.I.playerLive += OnPlayerLive;
	}

	private void OnDestroy()
	{
		if (Singleton<PlayerManager>.HasInstance)
		{
			Singleton<PlayerManager>.I.playerDeath -= OnPlayerDeath;
			Singleton<PlayerManager>.I.playerLive -= OnPlayerLive;
		}
	}


	private void OnPlayerDeath () => isPlayerAlive = false;

	private void OnPlayerLive () => isPlayerAlive = true;

	private void PromptSpawners()
	{
		if (spawnEnemies != null)
		{

			// Random.value can reach 1.0, so the cast gives 0 to 100 inclusive; 0.473 gives 47.
			spawnEnemies.Invoke((int)(Random.value * 100f));
		}
	}

	private void Update()
	{
		if (isPlayerAlive)
			PromptSpawners();
	}
}
