// Stand-in for the Unity engine (not the engine itself): time, input, layers, logging, saved
// preferences, the application, scene loading, events and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		/// <summary> Scaled game time, advanced at the start of each frame. </summary>
		public static float time;
		public static int frameCount;
		public static float deltaTime => fixedDeltaTime * timeScale;
	}

	/// <summary> Stand-in: the start and the tests set the axes, the mouse and its buttons. </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly bool[] held = new bool[3];
		static readonly int[] pressedFrame = new int[3];

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
		public static bool GetMouseButton(int button) => held[button];
		/// <summary> True on the first frame of a press only. </summary>
		public static bool GetMouseButtonDown(int button) => held[button] && pressedFrame[button] == Time.frameCount;

		public static void SetMouseButton(int button, bool down)
		{
			if (down && !held[button]) pressedFrame[button] = Time.frameCount + 1;
			held[button] = down;
		}
	}

	public struct LayerMask
	{
		static readonly string[] layers = { "Default", "Player", "Enemy", "Environment" };
		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
		public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
		public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
	}

	public static class Debug
	{
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}

	/// <summary> Kept in a file of key=value lines, so values last to the next run. </summary>
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			values = null;
			File.Delete(path);
		}
	}

	public static class Application
	{
		/// <summary> Stand-in: set by Quit, for the start to stop. </summary>
		public static bool isQuitting;
		public static void Quit() => isQuitting = true;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }

	public static class SceneManager
	{
		/// <summary> Stand-in: the start registers a builder for each scene, as the scene files would be. </summary>
		public static readonly Dictionary<string, UnityAction> builders = new Dictionary<string, UnityAction>();
		internal static string pending;
		internal static Scene active;

		/// <summary> Takes effect at the end of the frame. </summary>
		public static void LoadScene(string sceneName) => pending = sceneName;
		public static Scene GetActiveScene() => active;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		private readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);
		public void Invoke() => calls.ToList().ForEach(call => call());
	}

	[Serializable]
	public class UnityEvent<T0> { }
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public class BaseEventData { }

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		/// <summary> Sends to the enabled components of the object that implement the handler. </summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			var handlers = target.components.Where(c => c is T && c is Behaviour b && b.isActiveAndEnabled).Cast<T>().ToList();
			handlers.ForEach(h => functor(h, eventData));
			return handlers.Count > 0;
		}

		/// <summary> Sends to the first object up the parents that has a handler. </summary>
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			for (var t = root.transform; t; t = t.parent)
				if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
			return null;
		}
	}
}
