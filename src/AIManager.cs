/*
 * Decides each level's type and the limits the board generator reads. SetLevel stores the level
 * number, picks a type from fixed maze and symbol lists, multiples of five and random rolls,
 * prepares the maze singleton for maze types and sets the scene's ambient light, then fills the
 * public limits. BoardManager reads levelType and these fields right after calling SetLevel, so
 * they hold values for the level set last.
 */
using UnityEngine;
using System;

public class AIManager : MonoBehaviour
{
	//Singleton
	public static AIManager instance = null;
	//LEVEL NUMBER
	private int level;
	//NEW SETUP
	public string levelType;
	public int hiddenEnemiesStartLevel;
	public int maxEnemiesPerLevel;
	public int maxPowerUpPerLevel;
	public int minFoodPerLevel;
	public int minSodaPerLevel;
	public int minPowerUpPerLevel;
	public int hiddenEnemiesGeneratedInThisLevel;
	public int hiddenFoodGeneratedInThisLevel;
	public int hiddenSodaGeneratedInThisLevel;
	public int hiddenPowerUpGeneratedInThisLevel;
	public int maxHiddenEnemiesPerLevel;
	public int maxHiddenFoodPerLevel;
	public int maxHiddenSodaPerLevel;
	public int maxHiddenPowerUpPerLevel;
	public int minWallCountForSmallLevel;
	public int maxWallCountForSmallLevel;
	public int minWallCountForMediumLevel;
	public int maxWallCountForMediumLevel;
	public int minWallCountForLargeLevel;
	public int maxWallCountForLargeLevel;
	public int minFoodCountForExtraSmallLevel;
	public int maxFoodCountForExtraSmallLevel;
	public int minFoodCountForSmallLevel;
	public int maxFoodCountForSmallLevel;
	public int minFoodCountForMediumLevel;
	public int maxFoodCountForMediumLevel;
	public int minFoodCountForLargeLevel;
	public int maxFoodCountForLargeLevel;
	public int minFoodCountForMazeLevel;
	public int maxFoodCountForMazeLevel;
	public int minFoodCountForSymbolMazeLevel;
	public int maxFoodCountForSymbolMazeLevel;
	public int maxPowerUpAllowed;
	public int maxEnergyAllowed;

	/// <summary>
	/// Keeps the first instance as the shared singleton and destroys the GameObject of any later
	/// duplicate; DontDestroyOnLoad keeps the object across scene loads.
	/// </summary>
	void Awake()
	{
		Debug.Log("AIManager:Awake()");
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// The type must be chosen before DoSetUp, because DoSetUp zeroes the enemy cap by levelType.
	/// </summary>
	public void SetLevel(int level)
	{
		this.level = level;
		GenerateLevelType();
		DoSetUp();
	}

	/// <summary>
	/// Checks run in priority order: level 100, maze list, symbol list, multiples of five, then
	/// ranges. Level 25 gives SMALL, 24 MAZE, 29 SYMBOL, 7 MEDIUM and 14 MEDIUM or LARGE at even
	/// odds.
	/// </summary>
	private string GenerateLevelType()
	{
		Debug.Log("AIManager:GetLevelType("+level+")");
		float percentage = 0.0f;
		if (level == 100) {
			levelType = "SMALL";
		} else if (IsMazeLevel()) {
			levelType = "MAZE";
			Maze.instance.SetMaze();
		} else if (IsFollowSymbolLevel()) {
			levelType = "SYMBOL";
			SymbolMaze.instance.SetMaze();
		} else if (level > 0 && (level % 5) == 0) {
			levelType = "SMALL";
		} else if (level <= 10) {
			levelType = "MEDIUM";
		} else {
			// One roll in [0,1]. For levels 11 to 20, values up to 0.5 give MEDIUM. For 21 to 29,
			// only values up to 0.25 give MEDIUM, so LARGE comes three times in four. Levels of 30
			// and above that reach here are always LARGE.
			percentage = UnityEngine.Random.value;
			if(level > 10 && level <= 20){
				if (percentage <= 0.5f) {
					levelType = "MEDIUM";
				} else {
					levelType = "LARGE";
				}
			} else if(level > 20 && level < 30){
				if (percentage <= 0.25f) {
					levelType = "MEDIUM";
				} else {
					levelType = "LARGE";
				}
			} else {
				levelType = "LARGE";
			}
		}
		// MAZE and EXTRA_SMALL get black ambient light; BoardManager enables the Reflector object
		// for the same two types and places a torch for the rest.
		if (levelType.Equals ("MAZE") || levelType.Equals ("EXTRA_SMALL")) {
			RenderSettings.ambientLight = Color.black;
		} else {
			RenderSettings.ambientLight = new Color (0.9f, 0.9f, 0.9f);
		}
		Debug.Log("AIManager:GetLevelType() dio ["+levelType+"]");
		return levelType;
	}

	private bool IsMazeLevel() {
		if (level == 6 || 
			level == 12 || 
			level == 18 || 
			level == 24 || 
			level == 36 || 
			level == 42 || 
			level == 48 || 
			level == 54 || 
			level == 66 || 
			level == 72 || 
			level == 78 || 
			level == 84 || 
			level == 96) {
			return true;
		}
		return false;
	}

	private bool IsFollowSymbolLevel() {
		if (level == 9 || 
			level == 19 || 
			level == 29 || 
			level == 39 || 
			level == 49 || 
			level == 59 || 
			level == 69 || 
			level == 79 || 
			level == 89 || 
			level == 99) {
			return true;
		}
		return false;
	}

	private void DoSetUp()
	{
		// Limits and the hidden-item counters are reset on each call, so they do not carry over
		// from the previous level.
		hiddenEnemiesStartLevel = 25;
		minWallCountForSmallLevel = 1;
		maxWallCountForSmallLevel = 2;
		minWallCountForMediumLevel = 2;
		maxWallCountForMediumLevel = 4;
		minWallCountForLargeLevel = 4;
		maxWallCountForLargeLevel = 7;
		minFoodCountForExtraSmallLevel = 0;
		maxFoodCountForExtraSmallLevel = 0;
		minFoodCountForSmallLevel = 1;
		maxFoodCountForSmallLevel = 2;
		minFoodCountForMediumLevel = 1;
		maxFoodCountForMediumLevel = 3;
		minFoodCountForLargeLevel = 1;
		maxFoodCountForLargeLevel = 4;
		minFoodCountForMazeLevel = 4;
		maxFoodCountForMazeLevel = 6;
		minFoodCountForSymbolMazeLevel = 4;
		maxFoodCountForSymbolMazeLevel = 4;
		hiddenEnemiesGeneratedInThisLevel = 0;
		hiddenFoodGeneratedInThisLevel = 0;
		hiddenSodaGeneratedInThisLevel = 0;
		hiddenPowerUpGeneratedInThisLevel = 0;
		maxPowerUpAllowed = 10;
		maxEnergyAllowed = 1000;
		// The cap is the base-2 log of the level, truncated. Level 7 gives 2 (about 2.81) and
		// level 16 gives 4. SMALL, MAZE and SYMBOL levels are then set to 0.
		maxEnemiesPerLevel = (int) Mathf.Log(level, 2);
		if (levelType.Equals("SMALL")) {
			maxEnemiesPerLevel = 0;
		} else if (levelType.Equals("EXTRA_SMALL") || levelType.Equals("MAZE") || levelType.Equals("SYMBOL")) {
			maxEnemiesPerLevel = 0;
		}
		maxPowerUpPerLevel = 1;
		// Hidden enemies start only above level 25; level 25 itself still gets 0.
		if (level <= hiddenEnemiesStartLevel) {
			maxHiddenEnemiesPerLevel = 0;
		} else {
			maxHiddenEnemiesPerLevel = 1;
		}
		maxHiddenFoodPerLevel = 1;
		maxHiddenSodaPerLevel = 1;
		maxHiddenPowerUpPerLevel = 1;
	}
}
