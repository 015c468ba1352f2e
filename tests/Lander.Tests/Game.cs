using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh engine and its own PlayerPrefs file.</summary>
static class Game
{
	public static void Boot(Action<int> builder = null, Action prefs = null)
	{
		PlayerPrefs.path = Path.GetTempFileName();
		prefs?.Invoke();
		Levels.Boot(builder);
	}

	/// <summary>A level loaded from the menu, LanderMain in place of LanderMain3 when asked for.</summary>
	public static T Level<T>(int level, Action prefs = null) where T : MonoBehaviour
	{
		Boot(n => Levels.Build(n, typeof(T) == typeof(LanderMain) ? typeof(LanderMain) : typeof(LanderMain3)), prefs);
		theOracle.currentLevelID = level;
		Application.LoadLevel(level);
		Levels.Run(2 * Levels.FrameTime);
		return Script<T>();
	}

	public static T Script<T>() => (T)(object)Object.FindObjectsOfType(typeof(T)).FirstOrDefault();

	public static string Label(string name) => GameObject.Find(name).GetComponent<UILabel>().text;

	public static GameObject[] Named(string name) =>
		Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject).Where(g => g.name == name).ToArray();
}
