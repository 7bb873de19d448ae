/*
 * Holds the player unit and its look and follow targets, counts kills, and saves the best count in
 * PlayerPrefs; Health calls IncrementKills for enemy deaths and Reset, which fires playerDeath,
 * for the player's.
 */
using UnityEngine;

/// <summary>
/// Singletone behaviour for the player.
/// Has controlled access to a player unit.
/// </summary>
public class PlayerManager : Singleton<PlayerManager>
{
	public delegate void OnPlayerDeath ();
	public delegate void OnPlayerLive ();

	private const string MAX_KILLS = "MaxKills";


	public UnitController unit;
	public Transform      look;
	public Transform      follow;
	public OnPlayerDeath  playerDeath;
	public OnPlayerLive   playerLive;

	private bool gameStarted = false;
	private int maxKills;
	private int kills;

	private void Update ()
	{
		maxKills = PlayerPrefs.GetInt(MAX_KILLS, 0);
		// playerLive fires every frame the unit lives, which re-enables EnemyManager's spawning;
		// the unit must carry a Health.
		if (unit != null && unit.GetComponent<Health>().alive && playerLive != null)
		{
			playerLive.Invoke();
		}
	}

	public void IncrementKills()
	{
		kills++;
		// With kills 4 and best 4, the fifth kill makes 5 > 4, so 5 is saved.
		if(kills > maxKills)
		{
			maxKills = kills;
			PlayerPrefs.SetInt(MAX_KILLS, maxKills);
		}

	}

	public int GetKills()
	{
		return kills;
	}

	public int GetMaxKills()
	{
		return maxKills;
	}

	public void Reset()
	{
		kills = 0;
		if (playerDeath != null)
			playerDeath.Invoke();
	}

}
