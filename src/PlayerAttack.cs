/*
 * Calls Attack on the player unit every frame the left mouse button is held.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
	void Update ()
	{
		if (Input.GetMouseButton(0) && Singleton<PlayerManager>.I.unit != null)
		{
			Singleton<PlayerManager>.I.unit.Attack();
		}
	}
}
