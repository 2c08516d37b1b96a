using UnityEngine;
using Xunit;

// The engine's state and the scripts' statics are global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared scene, with time running, nothing held, a set seed and the
/// shared flags the scripts leave behind cleared.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Scene.Clear();
		Time.timeScale = 1;
		Input.keys.Clear();
		Input.mouseButtons.Clear();
		Application.requested = null;
		Random.InitState(1);
		Player.@event = 0;
		ScreenScript.battery = 1;
		ScreenScript.XP = 0;
		ScreenScript.engage = false;
		BuildingScript.BuldTime = false;
	}

	/// <summary>Runs frames, of 0.1 s unless told.</summary>
	protected static void Run(int frames, float seconds = 0.1f)
	{
		for (int i = 0; i < frames; i++) Scene.Frame(seconds);
	}

	/// <summary>A new object in the scene at that place, with that tag.</summary>
	protected static GameObject Put(string name, float x, float z, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, 0, z);
		return o;
	}

	/// <summary>A prefab, tagged so that its copies can be counted.</summary>
	protected static GameObject Prefab(string name, string tag)
	{
		var prefab = Scene.Prefab(name);
		prefab.tag = tag;
		return prefab;
	}

	protected static int Count(string tag)
	{
		return GameObject.FindGameObjectsWithTag(tag).Length;
	}

	/// <summary>A script on a new object, its empty fields given blank objects.</summary>
	protected static T Make<T>(string name) where T : MonoBehaviour, new()
	{
		return Scene.Fill(new GameObject(name).AddComponent<T>());
	}

	/// <summary>Reports a contact as the engine does: OnTrigger... gets the other's Collider,
	/// OnCollision... a Collision with it.</summary>
	protected static void Contact(Component target, string message, GameObject other)
	{
		target.gameObject.SendMessage(message, message.StartsWith("OnTrigger")
			? other.GetComponent<Collider>() ?? other.AddComponent<Collider>() : (object)new Collision(other));
	}

	/// <summary>The mission's HUD, for a mission of one goal.</summary>
	protected static ScreenScript MakeHud()
	{
		ScreenScript.PauseV = false;
		var hud = Make<ScreenScript>("HUD");
		hud.Subject = "Hold the bridge";
		hud.MissionGoal = 1;
		return hud;
	}
}
