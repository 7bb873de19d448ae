using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the stand-in engine as the start does: loads a scene and steps frames.
/// </summary>
static class Game
{
	/// <summary>
	/// Loads the scene (the start's, or Empty) at normal speed, with no input, no quit and no saved best score.
	/// </summary>
	public static void Load(string scene)
	{
		Scenes.Register();
		SceneManager.builders["Empty"] = () => { };
		Time.timeScale = 1;
		Input.axes.Clear();
		Input.SetMouseButton(0, false);
		Input.SetMouseButton(1, false);
		Application.isQuitting = false;
		PlayerPrefs.DeleteAll();
		SceneManager.LoadScene(scene);
		Engine.Step();
	}

	public static void Seconds(float seconds)
	{
		for (var i = 0; i < seconds / Time.fixedDeltaTime; i++) Engine.Step();
	}

	/// <summary>
	/// BarrenLand with its spawners left unprompted, so that a test places the bodies itself.
	/// </summary>
	public static void LoadQuiet()
	{
		Load("BarrenLand");
		Singleton<EnemyManager>.I.enabled = false;
	}

	/// <summary>
	/// A body from the start's prefabs, handed to a side as a spawner hands it.
	/// </summary>
	public static GameObject Body(GameObject prefab, Vector3 position, Allegiance.Ownership owner)
	{
		var body = Object.Instantiate(prefab, position, Quaternion.identity);
		body.GetComponent<BasicWeapon>().owner = owner;
		if (owner == Allegiance.Ownership.PLAYER)
			Singleton<PlayerManager>.I.unit = body.GetComponent<UnitController>();
		return body;
	}

	/// <summary>
	/// An enemy body that stays where it is put.
	/// </summary>
	public static GameObject Enemy(GameObject prefab, Vector3 position)
	{
		var body = Body(prefab, position, Allegiance.Ownership.ENEMY);
		body.GetComponent<NavMeshAgent>().speed = 0;
		return body;
	}

	/// <summary>
	/// Puts the mouse over a point on the ground, as the top-down camera sees it.
	/// </summary>
	public static void Aim(Vector3 point)
	{
		var camera = Singleton<CameraManager>.I.rawCam.transform.position;
		Input.mousePosition = new Vector3(400 + (point.x - camera.x) * 20, 300 + (point.z - camera.z) * 20, 0);
	}

	public static void Click(int button)
	{
		Input.SetMouseButton(button, true);
		Engine.Step();
		Input.SetMouseButton(button, false);
	}
}
