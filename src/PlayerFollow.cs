/*
 * Each frame moves the player unit's follow target distance units from the unit in the input
 * direction.
 */
using UnityEngine;

public class PlayerFollow : MonoBehaviour
{
	[Header("Pathfinding")]
	public float distance  = 3f;

	void Update ()
	{
		if (Singleton<PlayerManager>.I.unit != null && Singleton<PlayerManager>.I.follow != null)
		{
			var unitController = Singleton<PlayerManager>.I.unit;
			var follow = Singleton<PlayerManager>.I.follow;
			unitController.moveTarget = follow;

			var x = Input.GetAxis("Horizontal");
			var z = Input.GetAxis("Vertical");
			// Both axes at 1 give about (2.12, 0, 2.12) at distance 3; no input gives zero,
			// leaving the target on the unit.
			var v = new Vector3(x, 0, z).normalized * distance;
			follow.position = unitController.transform.position + v;
		}
	}
}
