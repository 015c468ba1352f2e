// Stand-in for the Unity 4 engine's object model and player loop (UnityEngine.Object, GameObject,
// Component, Behaviour, MonoBehaviour, Transform), written from the calls that the game's scripts
// make. Nothing is drawn and no physics is simulated: a host builds each level's objects through
// Engine.levelBuilder and calls Engine.Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		internal bool destroyed;

		public virtual string name { get => ownName; set => ownName = value; }
		internal virtual bool alive => !destroyed;

		public static implicit operator bool(Object o) => !(o is null) && o.alive;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj) => Destroy(obj, 0);

		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			// A destroy with no delay happens at once in this stub, whereas Unity defers it until
			// after the current Update loop, so the object stays usable until then.
			if (t > 0) Engine.doomed.Add((obj, Time.now + t));
			else obj.DestroyNow();
		}

		internal virtual void DestroyNow() => destroyed = true;

		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned in this stub, and its children are not copied; Unity
			// also clones a component along with its object and copies the whole hierarchy.
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.SetActive(source.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			// Each component is copied field by field, so its references still point at the
			// original's objects; Unity remaps references inside the cloned hierarchy to the
			// clones.
			foreach (var c in source.components.Where(c => !(c is Transform)))
				copy.Attach(c.Copy());
			return copy;
		}

		/// <summary>The live components of a type on active objects in the level.</summary>
		public static Object[] FindObjectsOfType(Type type) =>
			Engine.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool activeSelfFlag = true;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }

		/// <summary>An object outside the level (a prefab or other asset) when inScene is false.</summary>
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (inScene) Engine.scene.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy => activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value) => activeSelfFlag = value;

		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public GUIText guiText => GetComponent<GUIText>();

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal Component Attach(Component component)
		{
			component.owner = this;
			components.Add(component);
			return component;
		}

		/// <summary>Calls the named method on each script of this object that has one taking the value.</summary>
		public void SendMessage(string methodName, object value)
		{
			// A message that no script takes is ignored here; Unity by default logs an error when
			// a SendMessage has no receiver.
			foreach (var script in components.OfType<MonoBehaviour>().ToArray())
				script.Call(methodName, value);
		}

		/// <summary>
		/// Only a whole name matches in this stub; Unity's Find also takes a path through the
		/// hierarchy separated by '/'.
		/// </summary>
		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();

		internal override void DestroyNow()
		{
			base.DestroyNow();
			Engine.scene.Remove(this);
			foreach (var child in transform.children.ToArray())
				child.gameObject.DestroyNow();
			transform.parent?.children.Remove(transform);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public string tag => owner.tag;
		public override string name { get => owner.name; set => owner.name = value; }
		internal override bool alive => base.alive && owner.alive;

		public Renderer renderer => owner.renderer;
		public AudioSource audio => owner.audio;
		public Rigidbody rigidbody => owner.rigidbody;
		public ParticleSystem particleSystem => owner.particleSystem;
		public GUIText guiText => owner.guiText;

		internal override void DestroyNow()
		{
			base.DestroyNow();
			owner.components.Remove(this);
		}

		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal bool runs => alive && enabled && owner.activeInHierarchy;

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, at = Time.now + time, rate = repeatRate });

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var running = new Engine.Routine { owner = this, body = routine };
			Engine.routines.Add(running);
			running.Advance();
			return new Coroutine();
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);

		public static void print(object message) => Console.WriteLine(message);

		internal void Call(string methodName, params object[] args) =>
			GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);

		internal override Component Copy()
		{
			var copy = (MonoBehaviour)base.Copy();
			copy.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position and rotation, as in the engine.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var worldPosition = position;
				var worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;

		public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);

		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			var across = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler(-(float)Math.Atan2(d.y, across) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>The player loop that the engine runs, and the host's hooks into it.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<(Object target, double at)> doomed = new List<(Object, double)>();
		internal static int frame;
		internal static int? requestedLevel;

		/// <summary>Creates a level's objects after Application.LoadLevel has cleared the last one.</summary>
		public static Action<int> levelBuilder;

		/// <summary>Set by Application.Quit: the host's loop ends.</summary>
		public static bool quit { get; internal set; }

		internal static IEnumerable<GameObject> Live() => scene.Where(g => g.activeInHierarchy).ToArray();

		internal class Call
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double at;
			internal float rate;
		}

		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal double wakeAt;
			internal int wakeFrame;

			/// <summary>Runs the body up to its next yield and notes when it may go on.</summary>
			internal void Advance()
			{
				if (!body.MoveNext())
				{
					routines.Remove(this);
					return;
				}
				wakeFrame = frame + 1;
				// Any yielded value other than WaitForSeconds waits one frame here, including a
				// Coroutine, which Unity would wait on until it finishes.
				wakeAt = body.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
			}
		}

		/// <summary>One frame of the given real length.</summary>
		public static void Step(float seconds)
		{
			frame++;
			Time.Advance(seconds);
			Input.NextFrame();
			var scripts = scene.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (var s in scripts.Where(s => !s.started && s.runs))
			{
				s.started = true;
				s.Call("Start");
			}
			foreach (var s in scripts.Where(s => s.started && s.runs))
				s.Call("Update");
			foreach (var call in invokes.ToArray().Where(c => c.at <= Time.now))
			{
				if (!call.owner || call.rate <= 0) invokes.Remove(call);
				else call.at += call.rate;
				if (call.owner) call.owner.Call(call.method);
			}
			foreach (var r in routines.ToArray())
			{
				if (!r.owner) routines.Remove(r);
				else if (frame >= r.wakeFrame && Time.now >= r.wakeAt) r.Advance();
			}
			foreach (var s in scripts.Where(s => s.started && s.runs))
				s.Call("LateUpdate");
			foreach (var due in doomed.Where(d => d.at <= Time.now).ToArray())
			{
				doomed.Remove(due);
				Object.Destroy(due.target);
			}
			if (requestedLevel is int level)
			{
				requestedLevel = null;
				foreach (var g in scene.Where(g => !g.kept && g.transform.parent == null).ToArray())
					g.DestroyNow();
				Application.loadedLevel = level;
				levelBuilder?.Invoke(level);
			}
		}

		/// <summary>Clears every object, call and setting, as at a fresh start of the engine.</summary>
		public static void Reset()
		{
			foreach (var g in scene.ToArray()) g.DestroyNow();
			invokes.Clear();
			routines.Clear();
			doomed.Clear();
			requestedLevel = null;
			quit = false;
			Time.Reset();
			Input.Reset();
			Screen.lockCursor = false;
			Screen.showCursor = true;
		}
	}
}
