// Plain stand-in for the game engine, not the engine: time, input, saved settings, scenes, physics rays
// and the components the scripts call, with what a host needs to play the engine's part (see README.md).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The frame's length times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Input
	{
		/// <summary>The keys and mouse buttons the host holds.</summary>
		public static readonly HashSet<string> keys = new HashSet<string>();
		public static readonly HashSet<int> mouseButtons = new HashSet<int>();

		public static bool GetKey(string name)
		{
			return keys.Contains(name);
		}

		public static bool GetMouseButton(int button)
		{
			return mouseButtons.Contains(button);
		}
	}

	/// <summary>Kept for the whole run; a key never set reads 0.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
	}

	public static class Application
	{
		/// <summary>The scene a script last asked for, by name or index; the host loads it.</summary>
		public static object requested;
		/// <summary>The scene the host has loaded.</summary>
		public static int loadedLevel;
		public static string loadedLevelName;
		/// <summary>Set when a script asks to quit.</summary>
		public static bool quit;

		public static void LoadLevel(string name) => requested = name;
		public static void LoadLevel(int index) => requested = index;
		/// <summary>There is no browser: the address goes to standard output.</summary>
		public static void OpenURL(string url) => Console.WriteLine(url);
		public static void Quit() => quit = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		/// <summary>There is no renderer: nothing is drawn.</summary>
		public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>A sphere of the given radius around its object's position.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	/// <summary>A contact, as the host reports it with SendMessage: gameObject is the other object.</summary>
	public class Collision
	{
		public readonly GameObject gameObject;

		public Collision(GameObject other)
		{
			gameObject = other;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest collider of an active object that the ray meets within maxDistance; a ray
		/// does not see a collider it starts inside.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			var length = (float)Math.Sqrt(direction.sqrMagnitude);
			if (length == 0) return false;
			var d = direction * (1 / length);
			var nearest = maxDistance;
			foreach (var o in Scene.objects)
			{
				var c = o.GetComponent<Collider>();
				if (c == null || !o.active) continue;
				var toCentre = o.transform.position - origin;
				var r2 = c.radius * c.radius;
				var along = toCentre.x * d.x + toCentre.y * d.y + toCentre.z * d.z;
				var miss = toCentre.sqrMagnitude - along * along;
				if (toCentre.sqrMagnitude <= r2 || along <= 0 || miss > r2) continue;
				var at = along - (float)Math.Sqrt(r2 - miss);
				if (at <= nearest)
				{
					nearest = at;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	/// <summary>Moves its object straight toward destination at speed units per second of game time and
	/// stops stoppingDistance short of it. The speed starts at the engine's default, which some scripts keep.</summary>
	public class NavMeshAgent : Component
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3 target;
		bool going;

		public Vector3 destination
		{
			get => target;
			set { target = value; going = true; }
		}

		internal void Move()
		{
			var left = Vector3.Distance(target, transform.position);
			if (going && left > stoppingDistance)
				transform.position += (target - transform.position) * (Math.Min(speed * Time.deltaTime, left - stoppingDistance) / left);
		}
	}

	/// <summary>Keeps the parameters it is given and reads them back; plays nothing.</summary>
	public class Animator : Component
	{
		Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetBool(string name, bool value) => values[name] = value;
		public void SetFloat(string name, float value) => values[name] = value;
		public void SetInteger(string name, int value) => values[name] = value;
		public bool GetBool(string name) => values.TryGetValue(name, out var v) && (bool)v;
		public float GetFloat(string name) => values.TryGetValue(name, out var v) ? (float)v : 0;
		public int GetInteger(string name) => values.TryGetValue(name, out var v) ? (int)v : 0;

		internal override Component Clone()
		{
			var copy = (Animator)base.Clone();
			copy.values = new Dictionary<string, object>(values);
			return copy;
		}
	}

	/// <summary>There is no sound: Play only marks it playing.</summary>
	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}
}
