// The host's part: starts the game at the menu scene and plays it from typed commands, one a line,
// printing the screen after each.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main (string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args[i] == "--seed")
				UnityEngine.Random.InitState (int.Parse (args[i + 1]));
			else if (args[i] == "--facebook")
				Facebook.IOSFacebook.account = args[i + 1];
		}
		Start ();
		Console.WriteLine ("Commands: left, right, up, down, wait S, click NAME.");
		Console.Write (Screen.Show ());
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) {
			if (line.Trim () == "")
				continue;
			Console.WriteLine ("> " + line.Trim ());
			string said = Execute (line);
			if (said != null)
				Console.WriteLine (said);
			if (!Host.quit)
				Console.Write (Screen.Show ());
		}
	}

	/// <summary>
	/// Registers the scenes and opens the menu, build index 0.
	/// </summary>
	public static void Start ()
	{
		Scenes.Register ();
		SceneManager.LoadScene (0);
		Host.RunFrames (2);
	}

	/// <summary>
	/// Runs one command; gives what the example has to say about it, or null.
	/// </summary>
	public static string Execute (string line)
	{
		string[] words = line.Trim ().Split (new[] { ' ' }, 2);
		switch (words[0]) {
		case "left":
		case "right":
		case "up":
		case "down":
			bool horizontal = words[0] == "left" || words[0] == "right";
			Host.SetAxis (horizontal ? "Horizontal" : "Vertical", words[0] == "left" || words[0] == "down" ? -1f : 1f);
			Host.RunFrames (1);
			Host.RunSeconds (1f);
			return null;
		case "wait":
			float seconds;
			if (words.Length < 2 || !float.TryParse (words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
				return "wait takes seconds, as in: wait 2";
			Host.RunSeconds (seconds);
			return null;
		case "click":
			GameObject button = words.Length < 2 ? null : GameObject.Find (words[1]);
			if (button == null || button.GetComponent<Button> () == null)
				return "There is no button " + (words.Length < 2 ? "" : words[1]) + " on the screen.";
			button.GetComponent<Button> ().onClick ();
			Host.RunSeconds (1f);
			return null;
		default:
			return "Unknown command. Commands: left, right, up, down, wait S, click NAME.";
		}
	}
}
