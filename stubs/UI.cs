// Plain stand-in for the game engine's UI, not the engine: images and texts keep what the scripts set
// (see README.md).
namespace UnityEngine.UI
{
	public class Image : Component
	{
		public float fillAmount = 1;
		public Color color = Color.white;
	}

	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
