// The host's part of the game, which the engine would do from its scenes (not written here): it builds
// each level's objects as blank placeholders carrying the names and components that the scripts look
// up, fills the scripts' inspector fields, runs the frames and gives the player's input. The start
// (Program.cs) and the tests use it alike.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Levels
{
	public const float FrameTime = 0.02f;

	/// <summary>A fresh engine that loads the boot level, which goes on to the menu.</summary>
	public static void Boot(Action<int> builder = null)
	{
		Engine.Reset();
		Engine.levelBuilder = builder ?? (level => Build(level, typeof(LanderMain3)));
		Application.LoadLevel(0);
		Run(0.1f);
	}

	public static void Run(float seconds)
	{
		for (int frame = 0; frame < Math.Round(seconds / FrameTime) && !Engine.quit; frame++)
			Engine.Step(FrameTime);
	}

	/// <summary>One move of the gamepad stick: it rests long enough for the menu to take a move, then
	/// leans one frame.</summary>
	public static void Stick(string axis, float value)
	{
		Run(0.25f);
		Input.SetAxis(axis, value);
		Run(FrameTime);
		Input.SetAxis(axis, 0);
	}

	public static void Press(string button)
	{
		Input.Tap(button);
		Run(2 * FrameTime);
	}

	/// <summary>In a ring race, the lander enters the lit ring, as the physics engine would report it.</summary>
	public static void EnterRing()
	{
		var race = (LanderMainRR)Object.FindObjectsOfType(typeof(LanderMainRR)).FirstOrDefault();
		var ring = race?.rings.FirstOrDefault(r => r.particleSystem.isPlaying);
		if (ring) race.gameObject.SendMessage("OnTriggerEnter", ring.transform.Find("RingInner").gameObject.GetComponent<Collider>());
		Run(FrameTime);
	}

	/// <summary>The menu item that a script has lit.</summary>
	public static GameObject Lit() => Object.FindObjectsOfType(typeof(MonoBehaviour))
		.Select(s => s.GetType().GetField("activeMenuObject", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(s) as GameObject)
		.FirstOrDefault(item => item);

	/// <summary>The level loaded, the lit menu item, the texts of the labels shown and the speed of time.</summary>
	public static string Describe()
	{
		var labels = Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>().Where(l => !string.IsNullOrEmpty(l.text)).Select(l => l.name + " " + l.text);
		return $"level {Application.loadedLevel} | lit {Lit()?.name ?? "-"} | {string.Join(", ", labels.DefaultIfEmpty("no labels"))} | speed {Time.timeScale}";
	}

	public static void Build(int level, Type landerScript)
	{
		if (level == 0) new GameObject("theOracle").AddComponent<theOracle>();
		else if (level == 1) Menu();
		else if (level <= 25) TimeLevel(level, landerScript);
		else RingRace();
	}

	/// <summary>A placeholder object with its own blank material and the given components.</summary>
	static GameObject Make(string name, GameObject parent = null, params Type[] components)
	{
		var made = new GameObject(name);
		made.AddComponent<Renderer>().material = new Material(name);
		made.transform.parent = parent?.transform;
		foreach (var type in components) made.AddComponent(type);
		return made;
	}

	/// <summary>Gives each inspector field still empty a placeholder named after the field.</summary>
	static void Fill(MonoBehaviour script)
	{
		foreach (var field in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
		{
			if (field.FieldType == typeof(Material)) field.SetValue(script, new Material(field.Name));
			if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip(field.Name, 1));
			if (field.FieldType == typeof(AudioClip[])) field.SetValue(script, new[] { new AudioClip(field.Name, 1) });
			if (field.FieldType == typeof(GameObject)) field.SetValue(script, Make(field.Name));
		}
	}

	/// <summary>The main menu: a rig with the cameras, which MenuController moves to the desktop or VR
	/// pose, and 51 items in front of it: time levels 1..25 in a 5 x 5 grid, ring levels 41..50 in
	/// its first two rows, the mode buttons 26 and 27, the options 28..35 and the help's 36 and 37.</summary>
	static void Menu()
	{
		var rig = Make("Menu", null, typeof(AudioSource));
		var menu = rig.AddComponent<MenuController>();
		menu.camMainObject = Make("Main Camera", rig, typeof(Camera), typeof(CameraFollower));
		menu.camMainObject.GetComponent<CameraFollower>().enabled = false;
		menu.vrController = Make("OVRCameraController", rig);
		menu.camOculusObject = Make("CameraRight", menu.vrController, typeof(Camera));
		menu.menuLevelsObject = Make("Levels", rig);
		menu.menuLevelsTimeObject = Make("Levels - time", menu.menuLevelsObject);
		menu.menuLevelsRingObject = Make("Levels - ring", menu.menuLevelsObject);
		menu.menuLevelsRingObject.SetActive(false);
		menu.menuOptionsObject = Make("Options", rig);
		menu.menuTVObject = Make("TV", rig);
		menu.menuScreenObject = Make("TV screen", menu.menuTVObject);
		menu.menuTVObject.SetActive(false);
		menu.levelScreenObject = Make("Level screen", rig);
		menu.oculusCursor = Make("OculusCursor");
		menu.xObject = new GameObject[51];
		menu.levelScreen = new Material[51];
		for (int i = 0; i < 51; i++)
		{
			var group = i >= 41 ? menu.menuLevelsRingObject : i >= 36 ? menu.menuTVObject : i >= 28 ? menu.menuOptionsObject
				: i >= 26 ? menu.menuLevelsObject : menu.menuLevelsTimeObject;
			int slot = i >= 41 ? i - 41 : i - 1, column = i < 26 || i >= 41 ? slot % 5 : 6 + i % 2, row = i < 26 || i >= 41 ? slot / 5 : (i - 26) / 2;
			var item = menu.xObject[i] = Make("MenuItem " + i, group, typeof(Collider), typeof(ParticleSystem));
			item.tag = "MenuItem";
			item.transform.localPosition = new Vector3((column - 2) * 1.2f, (2 - row) * 1.2f, 10);
			menu.levelScreen[i] = new Material("Level screen " + i);
		}
		menu.menuOculusOnObject = menu.xObject[28];
		menu.menuOculusOffObject = menu.xObject[29];
		menu.menuFlightHardObject = menu.xObject[30];
		menu.menuFlightNormalObject = menu.xObject[31];
		menu.menuMusicOnObject = menu.xObject[32];
		menu.menuMusicOffObject = menu.xObject[33];
		menu.menuHelp = menu.xObject[34];
		menu.menuQuit = menu.xObject[35];
		menu.menuBack = menu.xObject[36];
		menu.menuNext = menu.xObject[37];
		Fill(menu);
	}

	/// <summary>What a time level and a ring race share: the lander, cameras, HUD, cursor, pause menu,
	/// pad texts and the transport target.</summary>
	static GameObject Lander()
	{
		var lander = Make("Lander v3", null, typeof(Rigidbody), typeof(AudioSource), typeof(Collider));
		Make("Main Camera", null, typeof(Camera), typeof(CameraFollower)).GetComponent<CameraFollower>().target = lander.transform;
		Make("CameraRight", Make("OVRCameraController"), typeof(Camera));
		var hud = Make("UI Root - HUD");
		Make("TimeValue", hud, typeof(UILabel));
		Make("FuelValue", hud, typeof(UILabel));
		Make("BestValue", Make("UI Root - Best"), typeof(UILabel));
		Make("BestFuelValue", Make("UI Root - BestFuel"), typeof(UILabel));
		Make("OculusCursor");
		var pauseMenu = Make("Pasue Menu - wrap");
		foreach (var item in new[] { "Skin-MainMenu", "Skin-Restart Level", "skin-pause", "skin-play", "skin-skip", "skin-next level", "skin-music" })
			Make(item, pauseMenu);
		foreach (var text in new[] { "best time wrap", "your time wrap", "your Fuel wrap", "new best time", "new best Fuel" })
			Make("pad text - " + text);
		Make("targetTransporting");
		return lander;
	}

	/// <summary>A time level: the lander's parts, four pads 30 units apart ahead of it and their lights;
	/// level 11 adds its terrain and the home pad, levels 20 and 24 six PadPlace markers.</summary>
	public static void TimeLevel(int level, Type landerScript)
	{
		var lander = Lander();
		foreach (var part in new[] { "Tank BL", "Tank BR", "Tank FL", "Tank FR", "Thruster forward", "Thruster backward" })
			Make("Lander v3 - " + part, lander);
		foreach (var side in new[] { "BL", "BR", "FL", "FR", "RotateR", "RotateL" })
			Make("ThrustParticles " + side, lander, typeof(ParticleEmitter));
		var pads = new[] { "1", "2", "3", "Final" };
		for (int i = 0; i < pads.Length; i++)
		{
			Make("Pad - Pad " + pads[i]).transform.position = new Vector3(0, 0, 30 * (i + 1));
			Make("pad-lights " + pads[i].ToLower());
		}
		if (level == 11)
		{
			Make("Pad - Home");
			Make("Terrain", null, typeof(Terrain)).GetComponent<Terrain>().terrainData =
				new TerrainData { heightmapResolution = 129, alphamapResolution = 128, detailResolution = 128 };
		}
		if (level == 20 || level == 24)
			for (int i = 1; i <= 6; i++)
			{
				var place = Make("PadPlace");
				place.tag = "PadPlace";
				place.transform.position = new Vector3(100 * i, 0, 0);
			}
		var script = (MonoBehaviour)lander.AddComponent(landerScript);
		if (script is LanderMain earlier)
		{
			earlier.menuMain = GameObject.Find("Skin-MainMenu");
			earlier.menuRestart = GameObject.Find("Skin-Restart Level");
			earlier.musicPauseObject = GameObject.Find("skin-pause");
			earlier.musicPlayObject = GameObject.Find("skin-play");
			earlier.musicNextObject = GameObject.Find("skin-skip");
			earlier.nextLevelObject = GameObject.Find("skin-next level");
			earlier.musicLabelObject = GameObject.Find("skin-music");
		}
		Fill(script);
	}

	/// <summary>A ring race: four rings 30 units apart ahead of the lander, each with its inner ring.</summary>
	static void RingRace()
	{
		var race = Lander().AddComponent<LanderMainRR>();
		race.rings = new GameObject[4];
		for (int i = 0; i < race.rings.Length; i++)
		{
			race.rings[i] = Make("Ring " + (i + 1), null, typeof(AudioSource), typeof(ParticleSystem));
			race.rings[i].transform.position = new Vector3(0, 10, 30 * (i + 1));
			Make("RingInner", race.rings[i], typeof(Collider));
		}
		Fill(race);
	}
}
