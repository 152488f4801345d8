/*
 * Plays the example's game scene from the menu and checks boards, moves, energy, pick-ups,
 * enemies, level changes, pausing and the MAZE and SYMBOL levels. Most tests begin with Play,
 * which presses Play, sets the energy and waits out the level image. They then place prefab clones
 * with Put and steer the player with Run's direction commands or StepTo. State is read back from
 * live objects, the FoodText label and the GameManager, AIManager, Maze and SymbolMaze instances.
 * Skip moves through levels from the pause panel, so a test can reach level types that come later.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 6 to 20: the game scene as the example builds it. On level 1 (MEDIUM) the player starts at
/// (1, 1); row 1 and column 1 are never given random walls or pick-ups.
/// </summary>
public class GameSceneTests : GameTest
{
	static Player player {
		get { return Find<Player> ("Player"); }
	}

	static BoardManager board {
		get { return GameManager.instance.boardScript; }
	}

	static string FoodText {
		get { return Find<Text> ("FoodText").text; }
	}

	/// <summary>
	/// Play from the menu, with this much energy, until the level image has gone.
	/// </summary>
	static void Play (int energy = 100)
	{
		Program.Start ();
		Find<Button> ("Play").onClick ();
		Host.RunFrames (1);
		// Set after one frame so that a scene load queued by the click has run by then, and before
		// the wait that lets the level image go.
		GameManager.instance.playerFoodPoints = energy;
		Run ("wait 2.5");
	}

	/// <summary>
	/// Skips levels, then waits for the last one's image to go.
	/// </summary>
	static void Skip (int levels)
	{
		for (int i = 0; i < levels; i++)
			Run ("click PauseButton", "click Skip");
		Run ("wait 1.5");
	}

	static GameObject Put (GameObject prefab, float x, float y)
	{
		// A clone's name is the prefab's name with (Clone) added, which is the name Live below
		// looks for.
		return (GameObject)Object.Instantiate (prefab, new Vector3 (x, y, 0f), Quaternion.identity);
	}

	static void StepTo (Vector3 cell)
	{
		Vector3 d = cell - player.transform.position;
		// Chooses one direction from the signs of the difference, x before y, so it only reaches
		// cells one straight step away. For (2, 1) from (1, 1), d is (1, 0, 0) and the command is
		// right.
		Run (d.x > 0 ? "right" : d.x < 0 ? "left" : d.y > 0 ? "up" : "down");
	}

	static Vector3[] Neighbours (Vector3 cell)
	{
		return new[] { cell + new Vector3 (1, 0, 0), cell + new Vector3 (-1, 0, 0), cell + new Vector3 (0, 1, 0), cell + new Vector3 (0, -1, 0) };
	}

	static GameObject[] Live (string name)
	{
		// The name must match exactly, so clones are looked up by names such as OuterWall(Clone).
		return Host.Live ().Where (go => go.name == name).ToArray ();
	}

	[Fact]
	public void PlayShowsLevelOneThenHidesTheImage ()
	{
		Program.Start ();
		Run ("click Play");
		Assert.Equal ("Level 1", Find<Text> ("LevelText").text);
		Assert.NotNull (AIManager.instance);
		Assert.NotNull (Maze.instance);
		Assert.NotNull (SymbolMaze.instance);
		Run ("wait 1.1");
		Assert.Null (GameObject.Find ("LevelImage"));
		Assert.NotNull (GameObject.Find ("PauseButton"));
		Assert.Equal ("Level 1", Find<Text> ("CurrentLevelText").text);
	}

	[Fact]
	public void LevelOneIsAMediumBoardWithinItsCounts ()
	{
		Play ();
		Assert.Equal ("MEDIUM", AIManager.instance.levelType);
		Assert.Equal (64, Live ("OuterWall(Clone)").Length);
		// Every level-1 outer wall lies outside the square from 1 to 6, which holds the player at
		// (1, 1) and the exit at (6, 6).
		Assert.All (Live ("OuterWall(Clone)"), w => Assert.True (w.transform.position.x < 1 || w.transform.position.x > 6 || w.transform.position.y < 1 || w.transform.position.y > 6));
		Assert.InRange (Live ("Wall(Clone)").Length, 2, 4);
		Assert.InRange (Host.Live ().Count (go => go.tag == "Food" || go.tag == "Soda" || go.tag == "PowerUp"), 1, 3);
		Assert.Empty (Live ("Enemy1(Clone)").Concat (Live ("Enemy2(Clone)")));
		Assert.Equal (new Vector3 (6, 6, 0), GameObject.FindGameObjectWithTag ("Exit").transform.position);
		Assert.Equal (new Vector3 (1, 1, 0), player.transform.position);
		Assert.Single (Live ("Torch(Clone)"));
		// A lit level has one torch, no Reflector and ambient light other than black, unlike the
		// MAZE level checked below.
		Assert.Null (GameObject.Find ("Reflector"));
		Assert.NotEqual (Color.black, RenderSettings.ambientLight);
	}

	[Fact]
	public void SmallLevelsHaveAThickerBorderAndNoEnemies ()
	{
		Play ();
		// Four skips from level 1 reach level 5, where the player and the exit each sit one cell
		// further in than on MEDIUM.
		Skip (4);
		Assert.Equal ("SMALL", AIManager.instance.levelType);
		Assert.Equal (84, Live ("OuterWall(Clone)").Length);
		Assert.Equal (new Vector3 (2, 2, 0), player.transform.position);
		Assert.Equal (new Vector3 (5, 5, 0), GameObject.FindGameObjectWithTag ("Exit").transform.position);
		Assert.Null (GameObject.FindGameObjectWithTag ("Enemy"));
	}

	[Fact]
	public void EachStepCostsOneEnergyEvenWhenBlocked ()
	{
		Play ();
		Run ("right");
		// The label shows damage, then energy: 100 less one step is 99.
		Assert.Equal ("Damage: 1 Energy: 99", FoodText);
		Assert.Equal (new Vector3 (2, 1, 0), player.transform.position);
		// Down from row 1 leaves the player at (2, 1), yet it still costs a point, so energy is
		// 98.
		Run ("down");
		Assert.Equal ("Damage: 1 Energy: 98", FoodText);
		Assert.Equal (new Vector3 (2, 1, 0), player.transform.position);
	}

	[Fact]
	public void BumpsDamageAWallUntilItBreaks ()
	{
		Play ();
		Wall wall = Put (board.wallTiles[0], 2, 1).GetComponent<Wall> ();
		// No hidden objects, so breaking this wall leaves nothing behind.
		wall.hiddenObjects = new GameObject[0];
		Run ("right");
		// One bump at damage 1 leaves hp 3, so the wall starts at 4. The three further bumps take
		// it to 0 and hide it, and four steps bring energy from 100 to 96.
		Assert.Equal (3, wall.hp);
		Assert.Same (wall.dmgSprite, wall.GetComponent<SpriteRenderer> ().sprite);
		Assert.StartsWith ("Chop", SoundManager.instance.efxSource.clip.name);
		Assert.Equal ("playerChop", player.GetComponent<Animator> ().lastTrigger);
		// A bump does not move the player.
		Assert.Equal (new Vector3 (1, 1, 0), player.transform.position);
		Run ("right", "right", "right");
		Assert.False (wall.gameObject.activeSelf);
		Assert.Equal ("Damage: 1 Energy: 96", FoodText);
	}

	[Fact]
	public void ABrokenWallLeavesAHiddenObjectOnlyUnderItsCap ()
	{
		Play ();
		Wall capped = Put (board.wallTiles[0], 2, 1).GetComponent<Wall> ();
		capped.hiddenObjects = new GameObject[] { board.foodTiles[0] };
		capped.hp = 1;
		// The hidden-food count is already at its cap, so the first wall's food must not appear.
		AIManager.instance.hiddenFoodGeneratedInThisLevel = AIManager.instance.maxHiddenFoodPerLevel;
		Run ("right");
		Assert.DoesNotContain (Host.Live (), go => go.tag == "Food" && go.transform.position.Equals (new Vector3 (2, 1, 0)));

		Wall hiding = Put (board.wallTiles[0], 1, 2).GetComponent<Wall> ();
		hiding.hiddenObjects = new GameObject[] { board.foodTiles[1] };
		hiding.hp = 1;
		// Left is blocked at (1, 1) and up breaks the wall at (1, 2). That makes three steps in
		// all: 100 less 3 is 97, and the soda's 20 makes 117.
		Run ("left", "up");
		Assert.Equal (1, AIManager.instance.hiddenSodaGeneratedInThisLevel);
		Assert.Equal ("+20 Energy: 117", FoodText);
	}

	[Fact]
	public void PickUpsAddEnergyAndDamageEachWithItsPopup ()
	{
		Play ();
		Put (board.foodTiles[0], 2, 1);
		Put (board.foodTiles[1], 3, 1);
		Put (board.foodTiles[2], 4, 1);
		Run ("right");
		// 100 less one step plus 10 for the food is 109.
		Assert.Equal ("+10 Energy: 109", FoodText);
		GameObject popup = Assert.Single (Live ("FoodPopup(Clone)"));
		Assert.InRange (popup.transform.position.y, 1.5f, 3f);
		Assert.InRange (popup.GetComponent<SpriteRenderer> ().color.a, 0f, 0.5f);
		Run ("right");
		// 109 less one step plus 20 for the soda is 128. The food popup is gone by the next step.
		Assert.Equal ("+20 Energy: 128", FoodText);
		Assert.Single (Live ("SodaPopup(Clone)"));
		Assert.Empty (Live ("FoodPopup(Clone)"));
		Run ("right");
		// The power-up raises wallDamage from 1 to 2, and the label shows only the damage change.
		Assert.Equal ("+1 Damage", FoodText);
		Assert.Single (Live ("PowerUpPopup(Clone)"));
		Assert.Equal (2, player.wallDamage);
	}

	[Fact]
	public void PowerUpsStopAtTheMaximumDamage ()
	{
		Play ();
		// With the cap at 2, the first power-up brings damage from 1 to the maximum. The second
		// one must then be cleared from the board without raising damage or showing a popup.
		AIManager.instance.maxPowerUpAllowed = 2;
		Put (board.foodTiles[2], 2, 1);
		GameObject second = Put (board.foodTiles[2], 3, 1);
		Run ("right");
		Assert.Equal ("Max Damage", FoodText);
		// The two-second wait lets the first popup go before the second power-up is stepped on.
		// Two steps in all leave 98.
		Run ("wait 2", "right");
		Assert.Equal ("Damage: Max Energy: 98", FoodText);
		Assert.Equal (2, player.wallDamage);
		Assert.Empty (Live ("PowerUpPopup(Clone)"));
		Assert.False (second.activeSelf);
	}

	[Fact]
	public void TheExitLoadsTheNextLevelCarryingEnergyAndDamage ()
	{
		Play ();
		player.wallDamage = 3;
		// Placed one cell left of the exit at (6, 6), so one right step ends the level. The step's
		// cost and the damage of 3 carry into level 2.
		player.transform.position = new Vector3 (5, 6, 0);
		Run ("right", "wait 1");
		Assert.Equal ("Level 2", Find<Text> ("CurrentLevelText").text);
		Assert.Equal ("Damage: 3 Energy: 99", FoodText);
	}

	[Fact]
	public void EnemiesStepTowardThePlayerAndHitWhenBlocked ()
	{
		Play ();
		GameObject enemy = Put (board.enemyTiles[0], 4, 1);
		Run ("right");
		// Once the player reaches (2, 1), the enemy takes one step toward it, from (4, 1) to (3,
		// 1).
		Assert.Equal (new Vector3 (3, 1, 0), enemy.transform.position);
		// The host clears axes after every frame, so this down input acts once. Blocked by row 1's
		// border, the step costs 1 (99 to 98), and the adjacent enemy then hits for 10, leaving
		// 88.
		Host.SetAxis ("Vertical", -1f);
		Host.RunSeconds (0.3f);
		Assert.Equal ("-10 Energy: 88", FoodText);
		Assert.True (Find<CameraShake> ("Main Camera").shake > 0f);
		Assert.Single (Live ("Enemy1HitPopup(Clone)"));
		Assert.Equal (new Vector3 (3, 1, 0), enemy.transform.position);
	}

	[Fact]
	public void AHarderEnemyHitsForItsDamageAndCanEndTheGame ()
	{
		Play (15);
		Put (board.enemyTiles[1], 3, 1);
		Run ("right");
		// 15 less one step is 14, and the harder enemy's hit of 20 leaves -6, which ends the game.
		Assert.Equal ("-20 Energy: -6", FoodText);
		Assert.Single (Live ("Enemy2HitPopup(Clone)"));
		Assert.StartsWith ("You survived", Find<Text> ("LevelText").text);
	}

	[Fact]
	public void GameOverAtNoEnergyThenBackToMainStartsAgain ()
	{
		Play (1);
		// Energy 1 less one step is 0, which ends the game on level 1.
		Run ("right");
		Assert.Equal ("You survived \n1 levels,\n try harder.", Find<Text> ("LevelText").text);
		Assert.Equal ("GameOver", SoundManager.instance.efxSource.clip.name);
		Assert.False (SoundManager.instance.musicSource.isPlaying);
		Run ("right");
		Assert.Equal ("Damage: 1 Energy: 0", FoodText);
		// Going back to the menu and playing again restarts at level 1 with energy 100.
		Run ("click BackToMainButton", "click Play", "wait 1.5");
		Assert.Equal ("Level 1", Find<Text> ("CurrentLevelText").text);
		Assert.Equal ("Damage: 1 Energy: 100", FoodText);
	}

	[Fact]
	public void TheGameOverLabelFollowsTheLevel ()
	{
		Play (2);
		// Four skips reach level 5, and two steps from energy 2 end the game there, giving level
		// 5's wording.
		Skip (4);
		Run ("right", "right");
		Assert.Equal ("You survived \n5 levels,\n you need more practice.", Find<Text> ("LevelText").text);
	}

	[Fact]
	public void TheLastLevelShowsTheGameOverCanvasAndNoBoard ()
	{
		Play ();
		// 99 skips from level 1 reach level 100, the last. It shows the end texts in place of the
		// board and the canvas.
		Skip (99);
		Assert.Equal (100, GameManager.instance.GetLevel ());
		Assert.Null (GameObject.Find ("Canvas"));
		Assert.Null (GameObject.Find ("Board"));
		Assert.Equal ("EndTextFadeIn", Find<Animator> ("EndText").lastTrigger);
		Assert.Equal ("EndTextFadeIn", Find<Animator> ("MenuButton").lastTrigger);
	}

	[Fact]
	public void MazeLevelsAreDarkWithTheReflectorFollowingThePlayer ()
	{
		Play ();
		// Five skips reach level 6, a MAZE level.
		Skip (5);
		Maze maze = Maze.instance;
		Assert.Equal ("MAZE", AIManager.instance.levelType);
		Assert.Equal (Color.black, RenderSettings.ambientLight);
		Assert.Equal (maze.GetStartPosition (), player.transform.position);
		Assert.Equal (maze.GetEndPosition (), GameObject.FindGameObjectWithTag ("Exit").transform.position);
		foreach (GameObject wall in Live ("OuterWall(Clone)"))
			Assert.False (maze.IsMazeFreePosition ((int)wall.transform.position.x, (int)wall.transform.position.y));
		// Each maze cell takes one outer wall away from the count.
		Assert.Equal (36 + 64 - maze.GetMazeLength (), Live ("OuterWall(Clone)").Length);
		Assert.All (Host.Live ().Where (go => go.tag == "Food" || go.tag == "Soda" || go.tag == "PowerUp"),
			f => Assert.True (maze.IsMazeFreePosition ((int)f.transform.position.x, (int)f.transform.position.y)));
		Vector3 start = player.transform.position;
		Vector3 next = Neighbours (start).First (c => maze.IsMazeFreePosition ((int)c.x, (int)c.y));
		StepTo (next);
		Assert.Equal (next, player.transform.position);
		// The Reflector follows the player at z -1.
		Assert.Equal (new Vector3 (next.x, next.y, -1), GameObject.Find ("Reflector").transform.position);
	}

	[Fact]
	public void SymbolLevelsAreWalkedInTheSequenceToTheExit ()
	{
		Play ();
		// Eight skips reach level 9, a SYMBOL level.
		Skip (8);
		SymbolMaze path = SymbolMaze.instance;
		Assert.Equal ("SYMBOL", AIManager.instance.levelType);
		// Row 7 shows the symbols to follow, read left to right.
		string row7 = string.Concat (Host.Live ().Where (go => go.tag == "Symbol" && go.transform.position.y == 7)
			.OrderBy (go => go.transform.position.x).Select (go => go.GetComponent<Symbol> ().symbol));
		Assert.Equal (string.Concat (path.GetSimbolsToFollow ()), row7);
		Assert.Equal (path.GetEndPosition (), GameObject.FindGameObjectWithTag ("Exit").transform.position);
		// Index 0 is the start cell. The level stays 9 on each step and turns to 10 only after the
		// wait that follows the last one.
		for (int i = 1; i < path.GetMazeLength (); i++) {
			StepTo (path.GetGridPosition (i));
			Assert.Equal ("Level 9", Find<Text> ("CurrentLevelText").text);
			Assert.Equal (path.GetGridPosition (i), player.transform.position);
		}
		Run ("wait 1");
		Assert.Equal ("Level 10", Find<Text> ("CurrentLevelText").text);
	}

	[Fact]
	public void AWrongSymbolSendsThePlayerBackToTheStart ()
	{
		Play ();
		Skip (8);
		SymbolMaze path = SymbolMaze.instance;
		Vector3 start = path.GetStartPosition (), first = path.GetGridPosition (1);
		StepTo (first);
		// A neighbour inside the square from 2 to 5 that is neither the start nor the next cell of
		// the path, so stepping there breaks the sequence.
		Vector3 wrong = Neighbours (first).First (c => c.x >= 2 && c.x <= 5 && c.y >= 2 && c.y <= 5 && !c.Equals (start) && !c.Equals (path.GetGridPosition (2)));
		StepTo (wrong);
		Run ("wait 1");
		Assert.Equal (start, player.transform.position);
		StepTo (first);
		// After being sent back, the player can walk the sequence again from its first cell.
		Assert.Equal (first, player.transform.position);
	}

	[Fact]
	public void PauseStopsEnemyTurnsAndTheMusicUntilResumed ()
	{
		Play ();
		GameObject enemy = Put (board.enemyTiles[0], 4, 1);
		Run ("click PauseButton", "right");
		// While paused, the step is ignored and energy stays at 100.
		Assert.Equal ("Damage: 1 Energy: 100", FoodText);
		Assert.False (SoundManager.instance.musicSource.isPlaying);
		// The turn is forced to the enemies, yet the enemy stays at (4, 1) through the paused
		// second. It moves only on Resume, which hands the turn back to the player.
		GameManager.instance.playersTurn = false;
		Run ("wait 1");
		Assert.Equal (new Vector3 (4, 1, 0), enemy.transform.position);
		Run ("click Resume");
		Assert.Equal (new Vector3 (3, 1, 0), enemy.transform.position);
		Assert.True (GameManager.instance.playersTurn);
		Assert.True (SoundManager.instance.musicSource.isPlaying);
		Assert.Null (GameObject.Find ("PausePanel"));
	}

	[Fact]
	public void SkipLoadsTheNextLevelKeepingEnergyAndDamage ()
	{
		Play ();
		Put (board.foodTiles[2], 2, 1);
		Run ("right");
		Skip (1);
		Assert.Equal ("Level 2", Find<Text> ("CurrentLevelText").text);
		// The power-up's damage of 2 and the one step's cost carry over into level 2.
		Assert.Equal ("Damage: 2 Energy: 99", FoodText);
	}

	[Fact]
	public void ScreenHelpersZoomAndShowTheDanger ()
	{
		Play (11);
		Assert.Equal ("NoDanger", Find<Animator> ("DangerIndicator").lastTrigger);
		Run ("right");
		// Energy 11 shows no danger, and one step down to 10 turns the indicator to Danger.
		Assert.Equal ("Danger", Find<Animator> ("DangerIndicator").lastTrigger);
		Run ("click PauseButton", "click ZoomIn");
		// One ZoomIn gives 4 and two ZoomOuts give 6, so each click moves the size by 1. Six
		// ZoomIns from 6 would reach 0, but the size stops at 1.
		Assert.Equal (4f, Camera.main.orthographicSize);
		Run ("click ZoomOut", "click ZoomOut");
		Assert.Equal (6f, Camera.main.orthographicSize);
		Run ("click ZoomIn", "click ZoomIn", "click ZoomIn", "click ZoomIn", "click ZoomIn", "click ZoomIn");
		Assert.Equal (1f, Camera.main.orthographicSize);
	}

	[Fact]
	public void EveryFifthLevelUpTo95IsAnAdLevel ()
	{
		Play ();
		Skip (4);
		// Four skips reach level 5, which must be an ad level, as must 95. Levels 100 and 6 are
		// not.
		Assert.True (GameManager.instance.utilsScript.isShowAddLevel (GameManager.instance.GetLevel ()));
		Assert.True (GameManager.instance.utilsScript.isShowAddLevel (95));
		Assert.False (GameManager.instance.utilsScript.isShowAddLevel (100));
		Assert.False (GameManager.instance.utilsScript.isShowAddLevel (6));
	}
}
