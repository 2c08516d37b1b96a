using UnityEngine;
using Xunit;

// The engine's state and the scripts' statics are global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared scene, with time running, nothing held and a set seed.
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
	}

	/// <summary>Runs frames of 0.1 s.</summary>
	protected static void Run(int frames)
	{
		for (int i = 0; i < frames; i++) Scene.Frame(0.1f);
	}

	/// <summary>A new object in the scene at that place, with that tag.</summary>
	protected static GameObject Put(string name, float x, float z, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, 0, z);
		return o;
	}

	/// <summary>A script on a new object, its empty fields given blank objects.</summary>
	protected static T Make<T>(string name) where T : MonoBehaviour, new()
	{
		return Scene.Fill(new GameObject(name).AddComponent<T>());
	}
}
