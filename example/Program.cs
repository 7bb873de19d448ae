// The start: does the engine's part for the game's scripts and no more. It builds the scenes MainMenu
// and BarrenLand in code, steps frames, reads commands from standard input and prints what the screen
// shows. The engine itself is the stand-in in stubs/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes, as their files would hold them: the objects the scripts find or are given.
/// </summary>
public static class Scenes
{
	public static GameObject pausePanel, gameOverPanel;
	public static Text kills, maxKills;

	public static void Register()
	{
		// LoadScene and MainMenuUI.StartGame look scenes up by these names, so Register must run
		// before the first load.
		SceneManager.builders["MainMenu"] = MainMenu;
		SceneManager.builders["BarrenLand"] = BarrenLand;
	}

	static void MainMenu() => new GameObject("MainMenu").AddComponent<MainMenuUI>();

	static void BarrenLand()
	{
		var player = new GameObject("PlayerManager").AddComponent<PlayerManager>();
		player.look = new GameObject("Look").transform;
		player.follow = new GameObject("Follow").transform;
		new GameObject("EnemyManager").AddComponent<EnemyManager>();
		new GameObject("PossessionManager").AddComponent<PossessionManager>();
		new GameObject("DelayedAction").AddComponent<DelayedAction>();

		var cameras = new GameObject("CameraManager").AddComponent<CameraManager>();
		cameras.vCam = new GameObject("VirtualCamera").AddComponent<CinemachineVirtualCamera>();
		// The camera is 20 above the followed body. Its child, turned 90 about X, looks straight
		// down.
		cameras.vCam.followOffset = new Vector3(0, 20, 0);
		var view = Prefabs.Child(cameras.vCam.gameObject, "Camera");
		view.transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
		cameras.rawCam = view.AddComponent<Camera>();

		var control = new GameObject("PlayerControl");
		control.AddComponent<PlayerFollow>();
		control.AddComponent<PlayerLook>();
		control.AddComponent<PlayerAttack>();
		control.AddComponent<PlayerPossess>().bulletPrefab = Prefabs.wisp;

		var ui = new GameObject("PauseUI");
		// These statics are reassigned on every BarrenLand build, so they track the latest one.
		// Screen and the tests read them, and the implicit bool makes a destroyed or never-built
		// one print as empty or false.
		pausePanel = Prefabs.Child(ui, "PausePanel");
		gameOverPanel = Prefabs.Child(ui, "GameOverPanel");
		ui.AddComponent<PauseUI>().Set("pausePanel", pausePanel).Set("gameOverPanel", gameOverPanel);
		var score = new GameObject("ScoreDisplay");
		kills = Prefabs.Child(score, "Kills").AddComponent<Text>();
		maxKills = Prefabs.Child(score, "MaxKills").AddComponent<Text>();
		score.AddComponent<ScoreDisplay>().Set("kills", kills).Set("maxKills", maxKills);

		for (var i = 0; i < 4; i++)
		{
			var spawner = new GameObject("Spawner " + i);
			// The four spawners sit on the diagonals, 12 from the center. Spawner 0 is at about
			// (8.5, 0, 8.5).
			spawner.transform.position = Quaternion.Euler(new Vector3(0, 90 * i + 45, 0)) * new Vector3(0, 0, 12);
			spawner.AddComponent<Spawner>().Set("enemyPrefabs", new List<GameObject> { Prefabs.shooter, Prefabs.cleaver, Prefabs.shielder });
		}
		// The bullet test fires from z=-3 toward -10 and expects the bullet to stop at this wall,
		// whose edge is at z=-5.
		var wall = new GameObject("Wall") { layer = LayerMask.NameToLayer("Environment") };
		wall.transform.position = new Vector3(0, 0, -8);
		wall.AddComponent<Collider>().radius = 3;
	}
}

public static class Program
{
	public static void Main() => Run(Console.In, Console.Out);

	/// <summary>
	/// Loads MainMenu, then runs the commands one a line until the input ends or the game quits.
	/// </summary>
	public static void Run(TextReader input, TextWriter output)
	{
		Scenes.Register();
		SceneManager.LoadScene("MainMenu");
		Engine.Step();
		string line;
		// Quitting is checked before each read, so after ExitGame the remaining lines are never
		// read or run.
		while (!Application.isQuitting && (line = input.ReadLine()) != null)
		{
			// A blank or all-space line gives no words, so it hits case null and does nothing.
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (words.FirstOrDefault())
				{
					case null: break;
					case "frames":
						// A count of 0 or less steps no frame but still prints a screen. Quitting
						// mid-count stops the stepping.
						for (var i = int.Parse(words[1]); i > 0 && !Application.isQuitting; i--) Engine.Step();
						output.WriteLine(Screen());
						break;
					case "axis": Input.axes[words[1]] = Number(words[2]); break;
					case "mouse": Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0); break;
					case "press": Input.SetMouseButton(int.Parse(words[1]), true); break;
					case "release": Input.SetMouseButton(int.Parse(words[1]), false); break;
					case "call": Call(words[1], words.Skip(2).ToArray()); break;
					default: throw new ArgumentException("unknown command");
				}
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
			{
				// Errors go to standard error, so the output holds nothing but screens.
				Console.Error.WriteLine($"{line}: {e.Message}");
			}
		}
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same in every locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>
	/// Calls a method, as a UI button does, on the scene's object of that type.
	/// </summary>
	static void Call(string target, string[] args)
	{
		var names = target.Split('.');
		// The type is matched by its short name only. Among several objects of that type, the
		// first one found is used.
		var behaviour = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == names[0]);
		// The target must be exactly Type.Method, and only a public method is found.
		var method = names.Length == 2 ? behaviour?.GetType().GetMethod(names[1]) : null;
		if (method == null || method.GetParameters().Length != args.Length)
			throw new ArgumentException("no such type or method in this scene");
		method.Invoke(behaviour, method.GetParameters()
			.Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
	}

	static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();

	static string Screen()
	{
		var manager = Find<PlayerManager>();
		// Unity's implicit bool is false for a destroyed object as well as for null.
		var unit = manager ? manager.unit : null;
		var possession = Find<PossessionManager>();
		var position = unit ? unit.transform.position : Vector3.zero;
		// Invariant formatting keeps '.' as the decimal point, so the tests can match the text.
		return FormattableString.Invariant($"scene={SceneManager.GetActiveScene().name} t={Time.time:0.00}")
			+ " player=" + (unit ? unit.name : "none")
			+ FormattableString.Invariant($" pos={position.x:0.0},{position.z:0.0} hp={(unit ? unit.GetComponent<Health>().hp : 0):0}")
			+ $" kills=\"{(Scenes.kills ? Scenes.kills.text : "")}\" best=\"{(Scenes.maxKills ? Scenes.maxKills.text : "")}\""
			+ " enemies=" + UnityEngine.Object.FindObjectsOfType<BasicWeapon>().Count(w => w.owner == Allegiance.Ownership.ENEMY)
			+ " paused=" + (Scenes.pausePanel && Scenes.pausePanel.activeSelf) + " gameover=" + (Scenes.gameOverPanel && Scenes.gameOverPanel.activeSelf)
			+ " possessed=" + (possession && possession.possessed ? possession.possessed.name : "none");
	}
}
