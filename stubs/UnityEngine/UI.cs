// Plain stand-in for the Unity engine's UI: what is shown is kept for the host.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
