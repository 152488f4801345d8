// Plain stand-in for the Unity engine: application, time, input, logging, audio, sprites and the
// rest that the scripts call. Nothing is rendered or played; what would be shown is kept for the host.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// A folder under the user's config folder (XDG_CONFIG_HOME, else ~/.config), made when
		/// missing.
		/// </summary>
		public static string persistentDataPath {
			get {
				string config = Environment.GetEnvironmentVariable ("XDG_CONFIG_HOME");
				if (string.IsNullOrEmpty (config))
					config = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".config");
				string path = Path.Combine (config, "unity3d", "Game");
				Directory.CreateDirectory (path);
				return path;
			}
		}

		public static void LoadLevel (int index)
		{
			SceneManager.LoadScene (index);
		}

		/// <summary>
		/// Ends the host's run.
		/// </summary>
		public static void Quit ()
		{
			Host.quit = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		/// <summary>
		/// A fixed step, times timeScale.
		/// </summary>
		public static float deltaTime {
			get { return Host.frameTime * timeScale; }
		}

		internal static void Advance ()
		{
			time += deltaTime;
			realtimeSinceStartup += Host.frameTime;
		}

		internal static void Reset ()
		{
			timeScale = 1f;
			time = 0f;
			realtimeSinceStartup = 0f;
		}
	}

	public static class Input
	{
		/// <summary>
		/// What the host set for this frame.
		/// </summary>
		public static float GetAxisRaw (string axisName)
		{
			float value;
			return Host.axes.TryGetValue (axisName, out value) ? value : 0f;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.Error.WriteLine ("Error: " + message);
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class GUI
	{
		public static void Box (Rect position, string text)
		{
			Host.gui.Add ("box: " + text);
		}

		public static void Label (Rect position, string text)
		{
			Host.gui.Add ("label: " + text);
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight = Color.white;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Seconds; set by the host for its placeholder clips.
		/// </summary>
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop;
		bool playing;
		float startedAt;

		public bool isPlaying {
			get { return playing && (loop || clip == null || Time.time - startedAt < clip.length); }
		}

		public void Play ()
		{
			playing = true;
			startedAt = Time.time;
		}

		public void Stop ()
		{
			playing = false;
		}
	}

	public class Animator : Behaviour
	{
		public string lastTrigger { get; private set; }

		public void SetTrigger (string name)
		{
			lastTrigger = name;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, name = texture == null ? null : texture.name };
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool enabled = true;
		public int sortingOrder;
	}

	/// <summary>
	/// Nothing is drawn here.
	/// </summary>
	public class ParticleSystem : Component
	{
		public void Play ()
		{
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>
		/// The active camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}
	}

	/// <summary>
	/// There is no network here: a download is done at once, and its texture is a blank placeholder.
	/// </summary>
	public class WWW
	{
		public readonly Texture2D texture;

		public WWW (string url)
		{
			texture = new Texture2D (1, 1) { name = "placeholder" };
		}
	}
}
