using System;
using UnityEngine;

/// <summary>
/// Lives on the boot level's (level 0) object "theOracle", which every level's Start looks for. It
/// keeps itself across level loads, holds the level being played and the options that
/// MenuController saves, and loads the main menu (level 1).
/// </summary>
[Serializable]
public class theOracle : MonoBehaviour
{
	[NonSerialized]
	public static int currentLevelID;

	[NonSerialized]
	public static string currentLevelName;

	[NonSerialized]
	public static bool prefsOculusMode;

	[NonSerialized]
	public static bool prefsAutoPilot;

	[NonSerialized]
	public static bool prefsMusicPaused;

	public virtual void Start()
	{
		DontDestroyOnLoad(gameObject);
		prefsOculusMode = PlayerPrefs.GetInt("oculusMode", 0) == 1;
		// Autopilot (normal flight) is on until the menu saves otherwise.
		prefsAutoPilot = PlayerPrefs.GetInt("autoPilot", 1) == 1;
		prefsMusicPaused = PlayerPrefs.GetInt("musicPaused", 0) == 1;
		Application.LoadLevel(1);
	}
}
