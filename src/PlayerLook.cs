/*
 * Each frame aims the player unit at its look target, easing that target toward where the mouse
 * ray meets a plane.
 */
using UnityEngine;

public class PlayerLook : MonoBehaviour
{
	[Header("Animation")]
	public float smoothDamp   = 0.3f;
	public Vector3 velocity;

	void Update ()
	{
		if (Singleton<PlayerManager>.I.unit != null && Singleton<PlayerManager>.I.look != null)
		{
			var unitController = Singleton<PlayerManager>.I.unit;
			var look = Singleton<PlayerManager>.I.look;
			unitController.lookTarget = look;

			// With distance left at 0 the plane passes through the world origin, normal along the
			// unit's up; if Raycast fails the target stays put.
			Plane playerPlane = new Plane();
			playerPlane.normal = unitController.transform.up;
			var ray = Singleton<CameraManager>.I.rawCam.ScreenPointToRay(Input.mousePosition);

			if (playerPlane.Raycast(ray, out float distance))
			{
				Vector3 rayPoint = ray.GetPoint(distance);

				if (look != null)
					look.position = Vector3.SmoothDamp(look.position, rayPoint, ref velocity, smoothDamp);
			}
		}
	}
}
