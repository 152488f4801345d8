/*
 * Keeps one game controller alive across scene loads. It counts levels, builds each level's board,
 * drives the level-start, game-over and end-of-game UI, and alternates player and enemy turns.
 * Each scene load increments the level and then either sets up a new board through InitGame or,
 * after MAX_LEVELS, shows the end screen. Update starts the enemy coroutine once the player's turn
 * ends and no setup or pause is active, and the coroutine hands the turn back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
		public static GameManager instance;
		public BoardManager boardScript;
		public Utils utilsScript;
		public GameObject[] popups;
		public float levelStartDelay = 2f;
		public float levelEndDelay = 3f;
		public float turnDelay = 0.1f;
		public int playerFoodPoints = 100;
		public int	playerDamagePoints = 1;
		[HideInInspector] public bool playersTurn = true;
		
		private Text levelText;
		private GameObject levelImage;
		private GameObject pauseButton;
		private Text currentLevelText;
		private GameObject gameOverCanvas;
		private GameObject gameOverImage;
		private GameObject levelCanvas;
		private GameObject backToMainButton;
		private int level;
		private List<Enemy> enemies;
		private bool enemiesMoving;
		private bool doingSetUp;
		private bool paused;
		
		private static int MAX_LEVELS = 100;
		
		// Use this for initialization
		void Awake ()
		{
				Debug.Log ("GameManager:Awake()");
				// The first GameManager becomes the shared instance, and any later duplicate
				// destroys its own object.
				if (instance == null) {
						instance = this;
				} else if (instance != this) {
						Destroy (gameObject);
				}
				DontDestroyOnLoad (gameObject);
				enemies = new List<Enemy> ();
				boardScript = GetComponent<BoardManager> ();
				utilsScript = GetComponent<Utils>();
		}
		
		void OnLevelWasLoaded (int index)
		{
				Debug.Log ("GameManager:OnLevelWasLoaded(" + index + ")");
				// level goes up by one on every scene load, so it counts loads since this object
				// was created. When it reaches MAX_LEVELS (100), the end screen replaces a new
				// board.
				level++;
				
				if (utilsScript != null && utilsScript.isShowAddLevel (level)) {
						utilsScript.Mostrar ();	
				}
				if (level >= MAX_LEVELS) {
						EndGame ();
				} else {
						InitGame ();
				}
		}
		
		void InitGame ()
		{
				Debug.Log ("GameManager:InitGame()");
				// doingSetUp blocks enemy turns in Update until HideLevelImage clears it,
				// levelStartDelay seconds later (2 by default).
				doingSetUp = true;
				levelImage = GameObject.Find ("LevelImage");
				levelText = GameObject.Find ("LevelText").GetComponent<Text> ();
				currentLevelText = GameObject.Find ("CurrentLevelText").GetComponent<Text> ();
				levelText.text = "Level " + level;
				currentLevelText.text = "Level " + level;
				levelImage.SetActive (true);
				backToMainButton = GameObject.Find ("BackToMainButton");
				backToMainButton.SetActive (false);
				SetGameOverCanvas (false);
				SetFacebookCanvas ();
				pauseButton = GameObject.Find ("PauseButton");
				Invoke ("HideLevelImage", levelStartDelay);
				// The list is cleared before SetupScene runs, so enemies from the previous board
				// are dropped while any enemy registered during setup is kept.
				enemies.Clear ();
				if (boardScript != null) {
						boardScript.SetupScene (level);
				}
				paused = false;
		}
		
		void SetFacebookCanvas ()
		{
				if (FacebookLoader.instance != null) {
						FacebookLoader.instance.SetCanvas (FacebookLoader.FACEBOOK_CANVAS_GONE);
				}
		}
		void SetGameOverCanvas (bool active)
		{
				// The canvas is found once and cached. GameObject.Find only returns active
				// objects, so the first lookup has to happen while it is active, which InitGame's
				// call does before it deactivates the canvas.
				if (gameOverCanvas == null) {
						gameOverCanvas = GameObject.Find ("GameOverCanvas");
				}
				gameOverCanvas.SetActive (active);
				TextFader[] textFaders = gameOverCanvas.GetComponents<TextFader> ();
				if (active && textFaders != null) {
						foreach (TextFader texFader in textFaders) {
								texFader.FadeText ();
						}
				}
				ButtonFader buttonFader = gameOverCanvas.GetComponent<ButtonFader> ();
				if (active && buttonFader != null) {
						buttonFader.FadeButton ();
				}
		}
		
		void SetLevelImageCanvas (bool active)
		{
				if (levelCanvas == null) {
						levelCanvas = GameObject.Find ("Canvas");
				}
				levelCanvas.SetActive (active);
		}
		
		void EndGame ()
		{
				// Setting doingSetUp stops Update from starting enemy rounds behind the end
				// screen.
				doingSetUp = true;
				SetLevelImageCanvas (false);
				SetGameOverCanvas (true);
		}
		
		void HideLevelImage ()
		{
				levelImage.SetActive (false);
				pauseButton.SetActive (true);
				doingSetUp = false;
		}
		
		public void GameOver ()
		{
				// The game-over message reuses the level intro text and image.
				levelText.text = "You survived \n" + level + " levels,\n" + GetGameOverLabel ();
				levelImage.SetActive (true);
				backToMainButton.SetActive (true);
				if (FacebookLoader.instance != null) {
						if (FacebookLoader.instance.IsLoggedIn ()) {
								FacebookLoader.instance.bragString = "I just survived " + level + "  levels in the Temple of Doom. Can you beat it?";
								FacebookLoader.instance.SetCanvas (FacebookLoader.FACEBOOK_CANVAS_BRAG);
						} else {
								FacebookLoader.instance.SetCanvas (FacebookLoader.FACEBOOK_CANVAS_GONE);
						}
				}
		}
		
		private string GetGameOverLabel ()
		{
				string label = string.Empty;
				// These are half-open bands; level 20, for example, falls in 15–29. Level 0, and
				// any level from 90 up, reaches the final else.
				if (level >= 1 && level < 5) {
						label = " try harder.";
				} else if (level >= 5 && level < 15) {
						label = " you need more practice.";
				} else if (level >= 15 && level < 30) {
						label = " do you realy wanna escape?";
				} else if (level >= 30 && level < 45) {
						label = " you have to try harder.";
				} else if (level >= 45 && level < 60) {
						label = " your are getting good.";
				} else if (level >= 60 && level < 75) {
						label = " try harder.";
				} else if (level >= 75 && level < 90) {
						label = " your are getting closer.";
				} else {
						label = " you where so close.";   
				}
				return label;
		}
		
		public void GotoMainMenu ()
		{
				// The persistent object is destroyed before the menu loads. A later Awake then
				// sees the destroyed instance as null under Unity's comparison and takes over.
				enabled = false;
				Destroy (this.gameObject);
				Application.LoadLevel (0);
		}
		
		void Update ()
		{
				if (!paused) {
						// enemiesMoving stays true while a round runs, so only one MoveEnemies
						// coroutine runs at a time.
						if (playersTurn || enemiesMoving || doingSetUp)
								return;
						StartCoroutine (MoveEnemies ());
				}
		}
		
		public void AddEnemyToList (Enemy script)
		{
				enemies.Add (script);
		}
		
		IEnumerator MoveEnemies ()
		{
				enemiesMoving = true;
				yield return new WaitForSeconds (turnDelay);
				// With no enemies, a second delay keeps the empty round from ending after one
				// short wait.
				if (enemies.Count == 0) {
						yield return new WaitForSeconds (turnDelay);
				}
				
				for (int i=0; i<enemies.Count; i++) {
						enemies [i].MoveEnemy ();
						// Each enemy waits its own moveTime. With two enemies at 0.1 s each, a
						// round lasts turnDelay + 0.2 s.
						yield return new WaitForSeconds (enemies [i].moveTime);
				}
		
				playersTurn = true;
				enemiesMoving = false;
		}
		
		public bool isPaused ()
		{
				return paused;
		}
		
		public void PauseGame ()
		{
				// paused only stops Update from starting new rounds; a round already running keeps
				// going.
				paused = true;
				if (SoundManager.instance != null) {
						SoundManager.instance.Pause ();
				}
		}
		
		public void ResumeGame ()
		{
				paused = false;
				if (SoundManager.instance != null) {
						SoundManager.instance.Resume ();
				}
		}
		
		public int GetLevel ()
		{
				return level;
		}
		
		public void PopupLabel (string label, Vector3 labelPosition)
		{
				// Unknown labels fall back to index 0, the same popup as "Food". popups needs at
				// least five entries for "PowerUp".
				int popupIndex = 0;
				switch (label) {
				case "Soda":
						popupIndex = 1;
						break;
				case "Food":
						popupIndex = 0;
						break;
				case "PowerUp":
						popupIndex = 4;
						break;
				case "enemy1Hit":
						popupIndex = 2;
						break;
				case "enemy2Hit":
						popupIndex = 3;
						break;
				default:
						popupIndex = 0;
						break;
				}
				
				GameObject popupObj = popups [popupIndex];
				Instantiate (popupObj, labelPosition, Quaternion.identity);
		}
		
}
