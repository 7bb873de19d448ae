using UnityEngine;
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
	/// Loads the scene at normal speed, with no input, no quit and no saved best score.
	/// </summary>
	public static void Load(string scene)
	{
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
}
