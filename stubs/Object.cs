// Plain stand-in for the game engine, not the engine: objects, components, scripts and transforms,
// written from the calls the game's scripts make (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>A copy of the original in the scene at that place; its scripts start on the next frame.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)(Object)((GameObject)(Object)original).Copy(position, rotation);
		}

		/// <summary>Removes the object at the end of the frame, or after t seconds of game time.</summary>
		public static void Destroy(GameObject obj, float t = 0)
		{
			Scene.Destroy(obj, t);
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		/// <summary>False for a prefab and for a destroyed object: nothing runs or finds them.</summary>
		internal bool inScene;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Scene.Add(this);
		}

		internal bool active => activeSelf && (transform.parent == null || transform.parent.gameObject.active);

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (!value) Scene.EndRoutines();
		}

		public void SetActiveRecursively(bool value)
		{
			SetActive(value);
			foreach (var child in Scene.objects.ToArray())
				if (child.transform.parent == transform) child.SetActiveRecursively(value);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return Add(new T());
		}

		internal T Add<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour script)
			{
				script.started = false;
				if (inScene) Scene.scripts.Add(script);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		/// <summary>Calls the method on each script of the object, with value where it takes a parameter.</summary>
		public void SendMessage(string method, object value = null)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour script) Scene.Call(script, method, value);
		}

		public static GameObject Find(string name)
		{
			return Scene.objects.Find(o => o.active && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Scene.objects.FindAll(o => o.active && o.tag == tag).ToArray();
		}

		internal GameObject Copy(Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in components)
				if (!(c is Transform)) copy.Add(c.Clone());
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		/// <summary>A copy with the same field values, for Instantiate.</summary>
		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>Runs the routine to its first yield now; the frame resumes it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Scene.StartCoroutine(this, routine);
		}
	}

	/// <summary>Position and rotation, relative to a parent that the host may set.</summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * point;
		}

		public Vector3 TransformPoint(float x, float y, float z)
		{
			return TransformPoint(new Vector3(x, y, z));
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}
	}
}
