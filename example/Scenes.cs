// The host's part: the menu (build index 0) and game (build index 1) scenes, built in code with
// blank placeholder sprites and sounds, holding what the scripts look up or are wired to.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Layer index for whatever stops a step: blocking tiles, enemies and the player sit on layer
	/// 8, while Player and Enemy casts take the mask 1 &lt;&lt; 8 = 256, so both uses follow this
	/// one value.
	/// </summary>
	public const int blockingLayer = 8;

	/// <summary>
	/// These are made once in Register and handed to the scenes' loader objects on every build, so
	/// reloading a scene reuses these same objects.
	/// </summary>
	static GameObject optionManager, soundManager;
	static GameObject gameManager, aiManager, maze, symbolMaze;

	/// <summary>
	/// Makes the prefabs and registers the scene builders.
	/// </summary>
	public static void Register ()
	{
		optionManager = Host.MakePrefab ("OptionManager");
		optionManager.AddComponent<OptionManager> ();
		soundManager = Host.MakePrefab ("SoundManager");
		SoundManager sounds = soundManager.AddComponent<SoundManager> ();
		// The sources are separate so an effect and the music can play at the same time, and
		// Screen reads each one through its own field.
		sounds.efxSource = soundManager.AddComponent<AudioSource> ();
		sounds.musicSource = soundManager.AddComponent<AudioSource> ();
		// Looping keeps AudioSource.isPlaying true past the clip's 1.5-second length, so the music
		// shows as playing until it is stopped.
		sounds.musicSource.clip = Clip ("MainTheme");
		sounds.musicSource.loop = true;

		gameManager = Host.MakePrefab ("GameManager");
		GameManager manager = gameManager.AddComponent<GameManager> ();
		manager.popups = new GameObject[] { Popup ("FoodPopup"), Popup ("SodaPopup"), Popup ("Enemy1HitPopup"), Popup ("Enemy2HitPopup"), Popup ("PowerUpPopup") };
		gameManager.AddComponent<Utils> ();
		BoardManager board = gameManager.AddComponent<BoardManager> ();
		board.floorTiles = new GameObject[] { Tile ("Floor", "Untagged", false, false) };
		board.outerWallTiles = new GameObject[] { Tile ("OuterWall", "Untagged", true, false) };
		board.exit = Tile ("Exit", "Exit", false, true);
		// Food, soda and power-up are built once and shared: the same objects go into foodTiles
		// here and into the wall's hiddenObjects below.
		GameObject food = Tile ("Food", "Food", false, true);
		GameObject soda = Tile ("Soda", "Soda", false, true);
		GameObject powerUp = Tile ("PowerUp", "PowerUp", false, true);
		board.foodTiles = new GameObject[] { food, soda, powerUp };
		// Enemy1 hits for 10 and Enemy2 for 20, and enemyTiles[0] is also among the wall's
		// hiddenObjects.
		board.enemyTiles = new GameObject[] { Enemy ("Enemy1", 10), Enemy ("Enemy2", 20) };
		GameObject wall = Tile ("Wall", "Untagged", true, false);
		Wall wallScript = wall.AddComponent<Wall> ();
		// This must be a distinct sprite object, because Screen draws a wall as % only when its
		// renderer's sprite is this same reference.
		wallScript.dmgSprite = Blank ("DamagedWall");
		wallScript.chopSound1 = Clip ("Chop1");
		wallScript.chopSound2 = Clip ("Chop2");
		wallScript.hiddenObjects = new GameObject[] { food, soda, powerUp, board.enemyTiles[0] };
		board.wallTiles = new GameObject[] { wall };
		// Index i holds symbol number i + 1 and the name Symbol followed by that number, so index
		// 0 is Symbol1 with number 1 and index 8 is Symbol9 with number 9.
		board.symbolTiles = new GameObject[9];
		for (int i = 0; i < 9; i++)
			board.symbolTiles[i] = SymbolTile ("Symbol" + (i + 1), i + 1);
		board.fakeSymbolTiles = new GameObject[] { SymbolTile ("FakeSymbol", 0) };
		board.torch = Host.MakePrefab ("Torch");
		board.torch.AddComponent<Torch> ();

		aiManager = Host.MakePrefab ("AIManager");
		aiManager.AddComponent<AIManager> ();
		maze = Host.MakePrefab ("Maze");
		maze.AddComponent<Maze> ();
		symbolMaze = Host.MakePrefab ("SymbolMaze");
		symbolMaze.AddComponent<SymbolMaze> ();

		// Index 0 is the menu that Program opens first, and index 1 is the game, the value Screen
		// checks Application.loadedLevel against before drawing the board.
		SceneManager.AddScene (0, BuildMenu);
		SceneManager.AddScene (1, BuildGame);
	}

	/// <summary>
	/// Builds a fresh menu on each load of scene 0, wiring each button's onClick straight to the
	/// script method it calls.
	/// </summary>
	static void BuildMenu ()
	{
		MusicLoader music = new GameObject ("MusicLoader").AddComponent<MusicLoader> ();
		music.optionManager = optionManager;
		music.soundManager = soundManager;

		Transform canvas = Make ("MenuCanvas", null).transform;
		GameObject options = Make ("OptionsPanel", canvas);
		GameObject about = Make ("AboutPanel", canvas);
		LoadOnClick load = Button ("Play", canvas).AddComponent<LoadOnClick> ();
		// The lambda captures load, so pressing Play calls LoadScene(1) on the component added
		// just above.
		load.GetComponent<Button> ().onClick = () => load.LoadScene (1);
		Show (Button ("Options", canvas), options);
		Show (Button ("About", canvas), about);
		ExitApp exit = Button ("Exit", canvas).AddComponent<ExitApp> ();
		exit.GetComponent<Button> ().onClick = exit.Exit;

		UpdateOptions update = options.AddComponent<UpdateOptions> ();
		update.musicToggle = ToggleButton ("MusicToggle", options.transform);
		update.soundToggle = ToggleButton ("SoundToggle", options.transform);
		Button ("Save", options.transform).GetComponent<Button> ().onClick = update.SaveOptions;
		// Panels are switched off only after their children are made, so they start hidden until
		// the Options or About button shows them.
		Hide (Button ("Close", options.transform), options);
		options.SetActive (false);

		AboutManager aboutManager = about.AddComponent<AboutManager> ();
		aboutManager.versionText = Label ("AboutText", about.transform, "");
		Hide (Button ("Close", about.transform), about);
		about.SetActive (false);

		// The login, logout, brag and user panels all hang under one object, and each button calls
		// the loader method of the same name.
		GameObject facebook = Make ("Facebook", null);
		FacebookLoader loader = facebook.AddComponent<FacebookLoader> ();
		loader.inviteDisplayTime = 3;
		loader.logginPanel = Make ("LoginPanel", facebook.transform);
		loader.logoutPanel = Make ("LogoutPanel", facebook.transform);
		loader.bragPanel = Make ("BragPanel", facebook.transform);
		loader.userPanel = Make ("UserPanel", facebook.transform);
		loader.facebookUsername = Label ("FacebookUsername", loader.userPanel.transform, "");
		loader.facebookImage = Make ("FacebookImage", loader.userPanel.transform).AddComponent<Image> ();
		Button ("Login", loader.logginPanel.transform).GetComponent<Button> ().onClick = loader.Login;
		Button ("Logout", loader.logoutPanel.transform).GetComponent<Button> ().onClick = loader.Logout;
		Button ("Invite", loader.userPanel.transform).GetComponent<Button> ().onClick = loader.Invite;
		Button ("Brag", loader.bragPanel.transform).GetComponent<Button> ().onClick = loader.Brag;
	}

	/// <summary>
	/// Builds the game scene on each load of scene 1: the Loader gets the prefabs made in Register,
	/// while the player, camera and canvas are made here.
	/// </summary>
	static void BuildGame ()
	{
		Loader loader = new GameObject ("Loader").AddComponent<Loader> ();
		loader.gameManager = gameManager;
		loader.aiManager = aiManager;
		loader.maze = maze;
		loader.symbolMaze = symbolMaze;

		GameObject camera = Make ("Main Camera", null);
		camera.tag = "MainCamera";
		// 3.5 is the middle of positions -1 to 8, the span the text board covers once Screen
		// shifts each position by 1.
		camera.transform.position = new Vector3 (3.5f, 3.5f, -10f);
		camera.AddComponent<Camera> ();
		camera.AddComponent<CameraShake> ();

		GameObject playerObject = Make ("Player", null);
		playerObject.tag = "Player";
		// The player is on the blocking layer so an enemy's cast meets it, which Enemy.OnCantMove
		// needs in order to deal its damage.
		playerObject.layer = blockingLayer;
		// Order 2 matches the enemies and puts the player over floor and items, which sit at order
		// 0 on the text board.
		playerObject.AddComponent<SpriteRenderer> ().sortingOrder = 2;
		playerObject.AddComponent<BoxCollider2D> ();
		playerObject.AddComponent<Rigidbody2D> ();
		playerObject.AddComponent<Animator> ();
		Player player = playerObject.AddComponent<Player> ();
		player.blockingLayer = 1 << blockingLayer;
		player.moveSound1 = Clip ("Footstep1");
		player.moveSound2 = Clip ("Footstep2");
		player.eatSound1 = Clip ("Eat1");
		player.eatSound2 = Clip ("Eat2");
		player.drinkSound1 = Clip ("Drink1");
		player.drinkSound2 = Clip ("Drink2");
		player.gameOverSound = Clip ("GameOver");
		player.powerUpSound = Clip ("PowerUp");
		player.restartSound = Clip ("Restart");
		player.shaker = camera;
		player.playerParticleSystem = Make ("PlayerParticles", null).AddComponent<ParticleSystem> ();

		Make ("Reflector", null).AddComponent<Reflector> ().target = playerObject.transform;

		Transform canvas = Make ("Canvas", null).transform;
		GameObject levelImage = Make ("LevelImage", canvas);
		Label ("LevelText", levelImage.transform, "");
		Label ("CurrentLevelText", canvas, "");
		player.foodText = Label ("FoodText", canvas, "");
		GameObject pausePanel = Make ("PausePanel", canvas);
		GameObject pause = Button ("PauseButton", canvas);
		PauseOnClick pauseScript = pause.AddComponent<PauseOnClick> ();
		ShowOnClick showPause = pause.AddComponent<ShowOnClick> ();
		showPause.objectToShow = pausePanel;
		// One press both pauses the game and shows the pause panel, in that order; Resume below
		// undoes both.
		pause.GetComponent<Button> ().onClick = () => { pauseScript.PauseGame (); showPause.Show (); };
		LoadOnClick backToMain = Button ("BackToMainButton", canvas).AddComponent<LoadOnClick> ();
		backToMain.GetComponent<Button> ().onClick = backToMain.GoToMainMenu;
		GameObject resume = Button ("Resume", pausePanel.transform);
		ResumeOnClick resumeScript = resume.AddComponent<ResumeOnClick> ();
		HideOnClick hidePause = resume.AddComponent<HideOnClick> ();
		hidePause.objectToHide = pausePanel;
		resume.GetComponent<Button> ().onClick = () => { resumeScript.ResumeGame (); hidePause.Hide (); };
		SkipLevelOnClick skip = Button ("Skip", pausePanel.transform).AddComponent<SkipLevelOnClick> ();
		skip.GetComponent<Button> ().onClick = skip.SkipLevel;
		ZoomIn zoomIn = Button ("ZoomIn", pausePanel.transform).AddComponent<ZoomIn> ();
		zoomIn.GetComponent<Button> ().onClick = zoomIn.Zoom;
		ZoomOut zoomOut = Button ("ZoomOut", pausePanel.transform).AddComponent<ZoomOut> ();
		zoomOut.GetComponent<Button> ().onClick = zoomOut.Zoom;
		// The panel is hidden once its Resume, Skip and zoom buttons are in place, and the pause
		// button shows it.
		pausePanel.SetActive (false);
		GameObject danger = Make ("DangerIndicator", canvas);
		danger.AddComponent<Animator> ();
		// Screen finds this object by the name DangerIndicator and prints its Animator's last
		// trigger, so the name and the Animator must stay.
		danger.AddComponent<DangerManager> ().thePlayer = player;

		GameObject gameOver = Make ("GameOverCanvas", null);
		Text endText = Label ("EndText", gameOver.transform, "The end of the temple");
		endText.gameObject.AddComponent<Animator> ();
		endText.gameObject.AddComponent<FadeInManager> ();
		gameOver.AddComponent<TextFader> ().textToFade = endText;
		LoadOnClick menu = Button ("MenuButton", gameOver.transform).AddComponent<LoadOnClick> ();
		menu.GetComponent<Button> ().onClick = menu.GoToMainMenu;
		menu.gameObject.AddComponent<Animator> ();
		menu.gameObject.AddComponent<FadeInManager> ();
		gameOver.AddComponent<ButtonFader> ().buttonToFade = menu.gameObject;
	}

	static GameObject Make (string name, Transform parent)
	{
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent);
		return go;
	}

	static Text Label (string name, Transform parent, string text)
	{
		Text label = Make (name, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The Button comes with onClick unset; every caller in this class assigns it, since Program's
	/// click command invokes it directly.
	/// </summary>
	static GameObject Button (string name, Transform parent)
	{
		GameObject go = Make (name, parent);
		go.AddComponent<Button> ();
		return go;
	}

	/// <summary>
	/// A click flips isOn, and Screen prints the toggle as on or off.
	/// </summary>
	static Toggle ToggleButton (string name, Transform parent)
	{
		GameObject go = Button (name, parent);
		Toggle toggle = go.AddComponent<Toggle> ();
		go.GetComponent<Button> ().onClick = () => toggle.isOn = !toggle.isOn;
		return toggle;
	}

	static void Show (GameObject button, GameObject panel)
	{
		ShowOnClick show = button.AddComponent<ShowOnClick> ();
		show.objectToShow = panel;
		button.GetComponent<Button> ().onClick = show.Show;
	}

	static void Hide (GameObject button, GameObject panel)
	{
		HideOnClick hide = button.AddComponent<HideOnClick> ();
		hide.objectToHide = panel;
		button.GetComponent<Button> ().onClick = hide.Hide;
	}

	/// <summary>
	/// The name is all a sprite carries here, and Screen prints it for an Image's picture.
	/// </summary>
	static Sprite Blank (string name)
	{
		Sprite sprite = new Sprite ();
		sprite.name = name;
		return sprite;
	}

	/// <summary>
	/// With length 1.5, a clip that is not looped stops counting as playing 1.5 seconds of
	/// Time.time after Play: played at 2.0, it still shows at 3.0 and is gone at 3.5.
	/// </summary>
	static AudioClip Clip (string name)
	{
		AudioClip clip = new AudioClip ();
		clip.name = name;
		clip.length = 1.5f;
		return clip;
	}

	/// <summary>
	/// Blocking tiles get a solid collider on layer 8 and trigger tiles get a trigger collider on
	/// layer 0, while a tile that is neither, such as Floor, gets no collider; Exit, called with
	/// (false, true), thus has a trigger on layer 0 that a cast with mask 256 passes over.
	/// </summary>
	static GameObject Tile (string name, string tag, bool blocking, bool trigger)
	{
		GameObject tile = Host.MakePrefab (name);
		tile.tag = tag;
		tile.AddComponent<SpriteRenderer> ().sprite = Blank (name);
		if (blocking || trigger) {
			tile.AddComponent<BoxCollider2D> ().isTrigger = trigger;
			tile.layer = blocking ? blockingLayer : 0;
		}
		return tile;
	}

	/// <summary>
	/// The tile is tagged Symbol with a trigger collider, and number 0 marks the fake one, which
	/// Screen draws as ?.
	/// </summary>
	static GameObject SymbolTile (string name, int number)
	{
		GameObject tile = Tile (name, "Symbol", false, true);
		tile.AddComponent<Symbol> ().symbol = number;
		return tile;
	}

	/// <summary>
	/// The enemy is blocking, so the player's casts stop on it, and its own mask is the same layer,
	/// so walls, the player and other enemies all stop it.
	/// </summary>
	static GameObject Enemy (string name, int damage)
	{
		GameObject enemy = Tile (name, "Enemy", true, false);
		enemy.GetComponent<SpriteRenderer> ().sortingOrder = 2;
		enemy.AddComponent<Rigidbody2D> ();
		enemy.AddComponent<Animator> ();
		Enemy script = enemy.AddComponent<Enemy> ();
		script.playerDamage = damage;
		script.blockingLayer = 1 << blockingLayer;
		return enemy;
	}

	/// <summary>
	/// The popup is untagged and has no collider; Screen lists it by its TextPopup, whose up is set
	/// to 1.5.
	/// </summary>
	static GameObject Popup (string name)
	{
		GameObject popup = Host.MakePrefab (name);
		popup.AddComponent<SpriteRenderer> ().sprite = Blank (name);
		popup.AddComponent<TextPopup> ().up = 1.5f;
		return popup;
	}
}
