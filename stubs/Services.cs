// Stand-in for the Unity 4 engine's services (Time, Input, Physics.Raycast, Screen, Application,
// PlayerPrefs, Resources, WWW), written from the calls that the game's scripts make. Input is read
// from state that the host sets; PlayerPrefs are kept in one plain file; WWW does a real HTTP GET.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float timeScale = 1, fixedDeltaTime = 0.02f, maximumDeltaTime = 0.3333333f;
		public static float time => (float)now;
		public static float deltaTime { get; private set; }

		internal static void Advance(float seconds)
		{
			deltaTime = seconds * timeScale;
			now += deltaTime;
		}

		internal static void Reset()
		{
			now = deltaTime = 0;
			timeScale = 1;
			fixedDeltaTime = 0.02f;
			maximumDeltaTime = 0.3333333f;
		}
	}

	/// <summary>Buttons and axes by name, as the host sets them; mouse buttons are "mouse 0" and so on.
	/// A tapped button is down for the next frame and up for the one after.</summary>
	public static class Input
	{
		static HashSet<string> tapped = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		public static void Tap(string button) => tapped.Add(button);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
		public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
		public static bool GetMouseButtonDown(int button) => down.Contains("mouse " + button);

		internal static void NextFrame()
		{
			up = down;
			down = tapped;
			tapped = new HashSet<string>();
		}

		internal static void Reset()
		{
			tapped.Clear();
			down.Clear();
			up.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

		/// <summary>The nearest collider of an active object that the ray meets in front of its origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			direction = direction.normalized;
			foreach (var collider in Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>())
			{
				var scale = collider.transform.localScale;
				var radius = collider.radius * Math.Max(scale.x, Math.Max(scale.y, scale.z));
				var toOrigin = origin - collider.transform.position;
				var along = Vector3.Dot(toOrigin, direction);
				var square = along * along - toOrigin.sqrMagnitude + radius * radius;
				var distance = -along - (float)Math.Sqrt(square);
				if (square >= 0 && distance >= 0 && distance < hitInfo.distance)
					hitInfo = new RaycastHit { point = origin + direction * distance, collider = collider, distance = distance };
			}
			return hitInfo.collider;
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool lockCursor, showCursor = true;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>The level loads at the end of this frame: every object not kept goes first.</summary>
		public static void LoadLevel(int index) => Engine.requestedLevel = index;

		public static void Quit() => Engine.quit = true;
	}

	/// <summary>Saved values, written to one plain file ("key TAB type value" a line) at each change.</summary>
	public static class PlayerPrefs
	{
		static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lander", "playerprefs.txt");
		static Dictionary<string, string> saved;

		public static string path
		{
			get => file;
			set
			{
				file = value;
				saved = null;
			}
		}

		static Dictionary<string, string> Saved => saved ??= File.Exists(file)
			? File.ReadLines(file).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1])
			: new Dictionary<string, string>();

		public static bool HasKey(string key) => Saved.ContainsKey(key);

		public static float GetFloat(string key) =>
			Saved.TryGetValue(key, out var value) && value[0] == 'f' ? float.Parse(value.Substring(1), CultureInfo.InvariantCulture) : 0;

		public static int GetInt(string key, int defaultValue) =>
			Saved.TryGetValue(key, out var value) && value[0] == 'i' ? int.Parse(value.Substring(1), CultureInfo.InvariantCulture) : defaultValue;

		public static void SetFloat(string key, float value) => Save(key, "f" + value.ToString("R", CultureInfo.InvariantCulture));
		public static void SetInt(string key, int value) => Save(key, "i" + value.ToString(CultureInfo.InvariantCulture));

		static void Save(string key, string value)
		{
			Saved[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllLines(file, Saved.Select(pair => pair.Key + "\t" + pair.Value));
		}
	}

	public static class Resources
	{
		/// <summary>A blank placeholder asset named after the path; a GameObject stays out of the level.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			var asset = systemTypeInstance == typeof(GameObject) ? new GameObject(path, false) : (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			return asset;
		}
	}

	/// <summary>A real HTTP GET, done when the object is made; a coroutine that yields it goes on next frame.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

		public readonly string text = "", error;

		public WWW(string url)
		{
			try
			{
				using var response = client.GetAsync(url).GetAwaiter().GetResult();
				text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException)
			{
				error = e.Message;
			}
		}

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}
}
