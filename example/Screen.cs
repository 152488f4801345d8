// The host's part: what the player sees, as text. Texts, toggles and buttons that are shown, what
// GUI drew, the music and the last sound effect; on the game scene also the board.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Screen
{
	/// <summary>
	/// A character's index is its draw priority within one sortingOrder, with lower indexes first,
	/// so @ at 0 beats . at 19.
	/// </summary>
	const string drawOrder = "@E#%+fspX123456789?.";
	public const string legend = "@ you, E enemy, # wall (% damaged), + outer wall, f food, s soda, p power-up, X exit, 1-9 symbol, ? fake symbol, . floor";

	/// <summary>
	/// Lists every enabled Text, Toggle and pictured Image on the live objects, then the buttons,
	/// GUI lines and sound; the board follows only on scene 1.
	/// </summary>
	public static string Show ()
	{
		StringBuilder screen = new StringBuilder ();
		List<GameObject> live = Host.Live ();
		foreach (GameObject go in live) {
			foreach (Behaviour shown in go.GetComponents<Behaviour> ().Where (b => b.enabled)) {
				if (shown is Text)
					screen.AppendLine (go.name + ": " + ((Text)shown).text.Replace ("\n", " / "));
				else if (shown is Toggle)
					screen.AppendLine (go.name + ": " + (((Toggle)shown).isOn ? "on" : "off"));
				else if (shown is Image && ((Image)shown).sprite != null)
					screen.AppendLine (go.name + ": picture " + ((Image)shown).sprite.name);
			}
		}
		// Names every live object with a Button, which is the name the click command looks up.
		screen.AppendLine ("buttons: " + string.Join (", ", live.Where (go => go.GetComponent<Button> () != null).Select (go => go.name)));
		foreach (string drawn in Host.drawn)
			screen.AppendLine ("gui " + drawn);
		if (SoundManager.instance != null) {
			screen.AppendLine ("music: " + (SoundManager.instance.musicSource.isPlaying ? "playing" : "off"));
			AudioSource efx = SoundManager.instance.efxSource;
			// An effect shows only while isPlaying, which holds for its clip's length of Time.time
			// after Play.
			if (efx.isPlaying)
				screen.AppendLine ("sound: " + efx.clip.name);
		}
		if (Application.loadedLevel == 1)
			Board (screen, live);
		return screen.ToString ();
	}

	static void Board (StringBuilder screen, List<GameObject> live)
	{
		// The board is ten by ten cells, and a zero char is an empty cell that prints as a space.
		char[,] cells = new char[10, 10];
		int[,] ranks = new int[10, 10];
		foreach (GameObject go in live) {
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer> ();
			string c = Cell (go);
			if (sprite == null || !sprite.enabled || c == "")
				continue;
			// Rounding puts an object that is mid-step in its nearer cell, and the + 1 shifts
			// positions -1 to 8 into columns and rows 0 to 9.
			int x = (int)System.Math.Round (go.transform.position.x) + 1, y = (int)System.Math.Round (go.transform.position.y) + 1;
			// Higher sortingOrder draws on top; within one order, what comes first in drawOrder.
			int rank = drawOrder.IndexOf (c) - 100 * sprite.sortingOrder;
			// The lower rank wins, and a tie keeps the object seen first. The player on floor
			// ranks 0 - 200 = -200 against 19 for the floor, and an enemy on the player's cell
			// ranks -199, so the player shows in either order.
			if (x < 0 || x > 9 || y < 0 || y > 9 || (cells[x, y] != 0 && ranks[x, y] <= rank))
				continue;
			cells[x, y] = c[0];
			ranks[x, y] = rank;
		}
		// Rows run from y = 9 down, so higher positions print first, at the top.
		for (int y = 9; y >= 0; y--) {
			StringBuilder row = new StringBuilder ();
			for (int x = 0; x < 10; x++)
				row.Append (cells[x, y] == 0 ? ' ' : cells[x, y]);
			screen.AppendLine (row.ToString ());
		}
		screen.AppendLine (legend);
		GameObject reflector = GameObject.Find ("Reflector");
		// The light reads dark exactly when the ambient light's red part is 0.
		screen.AppendLine ("light: " + (RenderSettings.ambientLight.r == 0f ? "dark" : "lit")
			+ (reflector != null ? ", reflector at " + reflector.transform.position : "")
			+ (live.Any (go => go.GetComponent<Torch> () != null) ? ", torch" : ""));
		foreach (TextPopup popup in live.Select (go => go.GetComponent<TextPopup> ()).Where (p => p != null))
			screen.AppendLine ("popup: " + popup.name + " at " + popup.transform.position);
		if (Camera.main != null)
			screen.AppendLine ("camera size: " + Camera.main.orthographicSize);
		GameObject danger = GameObject.Find ("DangerIndicator");
		if (danger != null)
			screen.AppendLine ("danger indicator: " + danger.GetComponent<Animator> ().lastTrigger);
	}

	/// <summary>
	/// The character of what an object shows on the board; "" when it shows none.
	/// </summary>
	static string Cell (GameObject go)
	{
		Wall wall = go.GetComponent<Wall> ();
		Symbol symbol = go.GetComponent<Symbol> ();
		// The tag decides first, and objects whose tag is none of these fall through to the Wall,
		// Symbol and name checks.
		switch (go.tag) {
		case "Player":
			return "@";
		case "Enemy":
			return "E";
		case "Food":
			return "f";
		case "Soda":
			return "s";
		case "PowerUp":
			return "p";
		case "Exit":
			return "X";
		}
		if (wall != null)
			return go.GetComponent<SpriteRenderer> ().sprite == wall.dmgSprite ? "%" : "#";
		if (symbol != null)
			return symbol.symbol == 0 ? "?" : symbol.symbol.ToString ();
		// StartsWith lets a name that runs on past the prefab name still match.
		return go.name.StartsWith ("OuterWall") ? "+" : go.name.StartsWith ("Floor") ? "." : "";
	}
}
