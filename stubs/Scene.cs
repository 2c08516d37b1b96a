// Plain stand-in for the game engine, not the engine: the running scene and its frame, which the host
// (a test or the example) drives in the engine's place (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>The scene's scripts in the order they were added.</summary>
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float>();
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float due;
		}

		/// <summary>Runs one frame of the given length: Start, Update, coroutines, agents, then destroys.</summary>
		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			var now = scripts.ToArray();
			foreach (var s in now)
			{
				if (!s.started && Runs(s))
				{
					s.started = true;
					Call(s, "Start", null);
				}
			}
			foreach (var s in now)
				if (s.started && Runs(s)) Call(s, "Update", null);
			foreach (var r in routines.ToArray())
				if (routines.Contains(r) && r.frame < frame && Time.time >= r.due) Step(r);
			foreach (var o in objects)
				if (o.active) o.GetComponent<NavMeshAgent>()?.Move();
			foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
				Remove(d.Key);
		}

		/// <summary>Makes an object that is not in the scene, for Instantiate to copy.</summary>
		public static GameObject Prefab(string name)
		{
			var prefab = new GameObject(name);
			Remove(prefab);
			return prefab;
		}

		/// <summary>Every object leaves the scene.</summary>
		public static void Clear()
		{
			foreach (var o in objects.ToArray()) Remove(o);
		}

		/// <summary>Gives each still empty GameObject, Transform, Text or Image field of the script a new
		/// blank object named after the field, in place of the scene's own objects.</summary>
		public static T Fill<T>(T script) where T : MonoBehaviour
		{
			foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				var t = f.FieldType;
				if (f.GetValue(script) != null || !(t == typeof(GameObject) || t == typeof(Transform) || t == typeof(UI.Text) || t == typeof(UI.Image)))
					continue;
				var blank = new GameObject(f.Name);
				f.SetValue(script, t == typeof(GameObject) ? blank : t == typeof(Transform) ? blank.transform : (object)blank.Add((Component)Activator.CreateInstance(t)));
			}
			return script;
		}

		internal static void Add(GameObject o)
		{
			o.inScene = true;
			objects.Add(o);
		}

		static void Remove(GameObject o)
		{
			o.inScene = false;
			objects.Remove(o);
			scripts.RemoveAll(s => s.gameObject == o);
			routines.RemoveAll(r => r.owner.gameObject == o);
			destroys.Remove(o);
		}

		/// <summary>Ends the coroutines of scripts whose object is no longer active, as the engine does;
		/// they do not resume when it is activated again.</summary>
		internal static void EndRoutines()
		{
			routines.RemoveAll(r => !r.owner.gameObject.active);
		}

		static bool Runs(MonoBehaviour s)
		{
			return s.gameObject.inScene && s.gameObject.active;
		}

		internal static void Destroy(GameObject o, float t)
		{
			if (!o.inScene) return;
			var due = Time.time + t;
			destroys[o] = destroys.TryGetValue(o, out var earlier) ? Math.Min(earlier, due) : due;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Console.Error.WriteLine(e); more = false; }
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			r.frame = frame;
			r.due = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		/// <summary>Calls a script's method by name, as the engine does; an exception is reported and the
		/// frame goes on.</summary>
		internal static void Call(MonoBehaviour script, string method, object value)
		{
			var m = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
			if (m == null) return;
			try { m.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		}
	}
}
