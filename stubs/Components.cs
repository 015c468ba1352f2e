// Stand-in for the Unity 4 engine's components and assets (Renderer, Material, AudioSource, AudioClip,
// Rigidbody, Collider, Camera, ParticleSystem, the legacy ParticleEmitter, GUIText, Terrain and
// TerrainData), written from the calls that the game's scripts make. Nothing is drawn or heard:
// each keeps the state that the calls set, and a collider is a plain sphere around its object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material material;
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);

		public Material() { }
		public Material(string name) => this.name = name;
	}

	public class AudioClip : Object
	{
		public AudioClip() { }

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		/// <summary>Plays the clip on a temporary object at the place, which goes when the clip ends.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			var player = new GameObject("One shot audio");
			player.transform.position = position;
			var source = player.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Destroy(player, clip.length);
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1, drag, angularDrag = 0.05f;
		public Vector3 velocity, angularVelocity;

		public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;
		public void AddTorque(Vector3 torque) => angularVelocity += torque / mass * Time.fixedDeltaTime;

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			AddForce(force);
			AddTorque(Vector3.Cross(position - transform.position, force));
		}
	}

	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public Ray ScreenPointToRay(Vector3 position)
		{
			var high = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			var wide = high * Screen.width / Screen.height;
			var through = new Vector3((2 * position.x / Screen.width - 1) * wide, (2 * position.y / Screen.height - 1) * high, 1);
			return new Ray(transform.position, transform.rotation * through);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;

		// No particles are simulated, so there are none to remove.
		public void Clear() { }
	}

	public class ParticleEmitter : Component { }

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;

		public float SampleHeight(Vector3 worldPosition) => terrainData.GetInterpolatedHeight(
			(worldPosition.x - transform.position.x) / terrainData.size.x,
			(worldPosition.z - transform.position.z) / terrainData.size.z);
	}

	/// <summary>Heights (0..1 of size.y), texture weights and detail layers over plain arrays, first
	/// index the row (z), second the column (x).</summary>
	public class TerrainData : Object
	{
		public int heightmapResolution = 33, alphamapResolution = 32, alphamapLayers = 4, detailResolution = 32;
		public Vector3 size = new Vector3(2000, 600, 2000);
		float[,] heights;
		float[,,] alphamaps;
		readonly Dictionary<int, int[,]> details = new Dictionary<int, int[,]>();

		float[,] Heights => heights ??= new float[heightmapResolution, heightmapResolution];
		float[,,] Alphamaps => alphamaps ??= new float[alphamapResolution, alphamapResolution, alphamapLayers];

		int[,] Detail(int layer) =>
			details.TryGetValue(layer, out var d) ? d : details[layer] = new int[detailResolution, detailResolution];

		public int heightmapWidth => heightmapResolution;
		public int heightmapHeight => heightmapResolution;
		public int alphamapWidth => alphamapResolution;
		public int alphamapHeight => alphamapResolution;
		public int detailWidth => detailResolution;
		public int detailHeight => detailResolution;
		public Vector3 heightmapScale => new Vector3(size.x / (heightmapResolution - 1), size.y, size.z / (heightmapResolution - 1));

		public float[,] GetHeights(int xBase, int yBase, int width, int height) => Cut(Heights, xBase, yBase, width, height);
		public void SetHeights(int xBase, int yBase, float[,] values) => Paste(Heights, xBase, yBase, values);
		public int[,] GetDetailLayer(int xBase, int yBase, int width, int height, int layer) => Cut(Detail(layer), xBase, yBase, width, height);
		public void SetDetailLayer(int xBase, int yBase, int layer, int[,] values) => Paste(Detail(layer), xBase, yBase, values);

		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			var part = new float[height, width, alphamapLayers];
			for (int r = 0; r < height; r++)
				for (int c = 0; c < width; c++)
					for (int k = 0; k < alphamapLayers; k++)
						part[r, c, k] = Alphamaps[y + r, x + c, k];
			return part;
		}

		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			for (int r = 0; r < map.GetLength(0); r++)
				for (int c = 0; c < map.GetLength(1); c++)
					for (int k = 0; k < map.GetLength(2); k++)
						Alphamaps[y + r, x + c, k] = map[r, c, k];
		}

		static T[,] Cut<T>(T[,] from, int x, int y, int width, int height)
		{
			var part = new T[height, width];
			for (int r = 0; r < height; r++)
				for (int c = 0; c < width; c++)
					part[r, c] = from[y + r, x + c];
			return part;
		}

		static void Paste<T>(T[,] into, int x, int y, T[,] part)
		{
			for (int r = 0; r < part.GetLength(0); r++)
				for (int c = 0; c < part.GetLength(1); c++)
					into[y + r, x + c] = part[r, c];
		}

		/// <summary>The ground's height in world units at a point given as 0..1 across (x) and along (y).</summary>
		public float GetInterpolatedHeight(float x, float y)
		{
			var last = heightmapResolution - 1;
			float fx = Mathf.Clamp(x, 0, 1) * last, fy = Mathf.Clamp(y, 0, 1) * last;
			int c = Math.Min((int)fx, last - 1), r = Math.Min((int)fy, last - 1);
			float tx = fx - c, ty = fy - r;
			var near = Heights[r, c] + (Heights[r, c + 1] - Heights[r, c]) * tx;
			var far = Heights[r + 1, c] + (Heights[r + 1, c + 1] - Heights[r + 1, c]) * tx;
			return (near + (far - near) * ty) * size.y;
		}

		/// <summary>The slope in degrees at a point given as 0..1, from the heights a cell either side.</summary>
		public float GetSteepness(float x, float y)
		{
			var cell = 1f / (heightmapResolution - 1);
			float x0 = Math.Max(x - cell, 0), x1 = Math.Min(x + cell, 1), y0 = Math.Max(y - cell, 0), y1 = Math.Min(y + cell, 1);
			var slopeX = (GetInterpolatedHeight(x1, y) - GetInterpolatedHeight(x0, y)) / ((x1 - x0) * size.x);
			var slopeZ = (GetInterpolatedHeight(x, y1) - GetInterpolatedHeight(x, y0)) / ((y1 - y0) * size.z);
			return (float)Math.Atan(Math.Sqrt(slopeX * slopeX + slopeZ * slopeZ)) * Mathf.Rad2Deg;
		}
	}
}
