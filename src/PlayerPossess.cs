/*
 * On a right-click press, takes a possession bullet from Pool at the player unit's x and z, height
 * 1, with its rotation; wisp keeps it, and firing happens only while wisp is null.
 */
using UnityEngine;

public class PlayerPossess : MonoBehaviour
{
	[SerializeField] public GameObject bulletPrefab;
	private PossessBullet wisp = null;

	void Update()
	{
		if(Input.GetMouseButtonDown(1) && wisp == null && Singleton<PlayerManager>.I.unit != null)
		{
			var p = Singleton<PlayerManager>.I.unit;

			var spawnPosition = new Vector3(p.gameObject.transform.position.x, 1f , p.gameObject.transform.position.z);
			var bullet = Pool.Get(bulletPrefab, spawnPosition, p.gameObject.transform.rotation);

			wisp = bullet.GetComponent<PossessBullet>();
        }
	}

}
