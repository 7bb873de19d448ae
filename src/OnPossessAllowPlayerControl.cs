/*
 * Possession gives this unit's weapon to the player, makes it PlayerManager's unit and disables
 * its AI; depossession returns the weapon to the enemy side and re-enables the AI.
 */
using UnityEngine.EventSystems;

public class OnPossessAllowPlayerControl :
	UnityEngine.MonoBehaviour
,	Event.ILocalAction<PossessEvent>
,	Event.ILocalAction<DepossessEvent>

{
	private void Start ()
	{
		GetComponent<EnemyBehaviour>().enabled = (GetComponent<UnitController>() != Singleton<PlayerManager>.I.unit);
	}


	public void OnEvent(PossessEvent arg)
	{
		GetComponent<BasicWeapon>().owner = Allegiance.Ownership.PLAYER;
		Singleton<PlayerManager>.I.unit = GetComponent<UnitController>();
		GetComponent<EnemyBehaviour>().enabled = false;
	}

    /// <summary>
    /// PlayerManager.unit is not cleared here; the next possession overwrites it.
    /// </summary>
    public void OnEvent(DepossessEvent arg)
	{
		GetComponent<BasicWeapon>().owner = Allegiance.Ownership.ENEMY;
		GetComponent<EnemyBehaviour>().enabled = true;
	}
}
