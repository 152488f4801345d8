/*
 * Builds the board for a level when SetupScene is called. BoardSetUp asks AIManager to choose the
 * level type, copies its wall and food ranges and sets the border thickness. It then tiles every
 * cell from -1 to columns and rows with floor, border, maze wall or symbol tiles. InitialiseList
 * lists the interior cells, and walls, food and enemies are placed on cells drawn from that list
 * without repeats. Last, the exit, the row of symbols to follow, the player's start, and either
 * the Reflector or a torch are set by level type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class BoardManager : MonoBehaviour
{
	/// <summary>
	/// Serializable so a min/max pair can be edited in the inspector; LayoutObjectAtRandom treats
	/// both bounds as inclusive.
	/// </summary>
	[Serializable]
	public class Count
	{
		public int minimum;
		public int maximum;

		public Count (int min, int max)
		{
			minimum = min;
			maximum = max;
		}
	}

	public GameObject exit;
	public GameObject[] floorTiles;

	public GameObject[] foodTiles;
	public GameObject[] wallTiles;
	public GameObject[] enemyTiles;
	public GameObject[] outerWallTiles;
	public GameObject[] symbolTiles;
	public GameObject[] fakeSymbolTiles;
	private GameObject[] symbolSecuence;
	private Transform boardHolder;

	public GameObject torch;
	public string levelType = "LARGE";
	public int columns = 8;
	public int rows = 8;
	/// <summary>
	/// Border thickness in tiles. It widens the drawn wall ring and also shrinks the interior cell
	/// list, so BoardSetUp must set it before InitialiseList runs.
	/// </summary>
	private int outerWallSize = 1;//Size in unitys
	public Count wallCount = new Count (1, 1);
	public Count foodCount= new Count (1, 1);
	private List <Vector3> gridPositions = new List <Vector3>();

	void Awake ()
	{
	}

	//////SETUPs

	void InitialiseList ()
	{
		// Cleared so cells left from an earlier call are not reused.
		gridPositions.Clear ();
		// With columns 8 and size 1, x and y run 1 to 6, giving 36 cells. Size 2 gives 2 to 5 (16
		// cells) and size 3 gives 3 to 4 (4 cells). The exit corner stays out of the list.
		for (int x = outerWallSize; x < columns-outerWallSize; x++) {
			for (int y = outerWallSize; y < rows-outerWallSize; y++) {
				gridPositions.Add (new Vector3 (x, y, 0f));
			}
		}
	}

	void BoardSetUp (int level)
	{
		// Without an AIManager, the inspector values of levelType, wallCount and foodCount stay in
		// use here.
		if (AIManager.instance != null)
		{
			AIManager.instance.SetLevel(level);
			levelType = AIManager.instance.levelType;
			if (levelType.Equals ("LARGE")) {
				outerWallSize = 1;
				wallCount = new BoardManager.Count(AIManager.instance.minWallCountForLargeLevel, AIManager.instance.maxWallCountForLargeLevel);
				foodCount = new BoardManager.Count(AIManager.instance.minFoodCountForLargeLevel, AIManager.instance.maxFoodCountForLargeLevel);
			} else if (levelType.Equals ("MEDIUM")){
				outerWallSize = 2;
				wallCount = new BoardManager.Count(AIManager.instance.minWallCountForMediumLevel, AIManager.instance.maxWallCountForMediumLevel);
				foodCount = new BoardManager.Count(AIManager.instance.minFoodCountForMediumLevel, AIManager.instance.maxFoodCountForMediumLevel);
			} else if(levelType.Equals ("SMALL")){
				outerWallSize = 3;
				wallCount = new BoardManager.Count(AIManager.instance.minWallCountForSmallLevel, AIManager.instance.maxWallCountForSmallLevel);
				foodCount = new BoardManager.Count(AIManager.instance.minFoodCountForSmallLevel, AIManager.instance.maxFoodCountForSmallLevel);
			} else if(levelType.Equals ("EXTRA_SMALL")){
				outerWallSize = 4;
				wallCount = new BoardManager.Count(0, 0);
				foodCount = new BoardManager.Count(AIManager.instance.minFoodCountForExtraSmallLevel, AIManager.instance.maxFoodCountForExtraSmallLevel);
			} else if(levelType.Equals ("MAZE")){
				outerWallSize = 1;
				wallCount = new BoardManager.Count(0, 0);
				foodCount = new BoardManager.Count(AIManager.instance.minFoodCountForMazeLevel, AIManager.instance.maxFoodCountForMazeLevel);
			} else if(levelType.Equals ("SYMBOL")){
				outerWallSize = 3;
				wallCount = new BoardManager.Count(0, 0);
				foodCount = new BoardManager.Count(0, 0);
			}
		}
		boardHolder = new GameObject ("Board").transform;
		// Loops one cell past each edge, so an 8 by 8 board is drawn as 10 by 10 tiles from -1 to
		// 8. Each cell starts as a random floor tile and is replaced if it belongs to a border or
		// a maze wall.
		for (int x = -1; x < columns + 1; x++) {
			for (int y = -1; y < rows + 1; y++) {
				GameObject toInstantiate = floorTiles [Random.Range (0, floorTiles.Length)];
				if (AIManager.instance.levelType.Equals ("SMALL")||
					AIManager.instance.levelType.Equals ("MEDIUM")||
					AIManager.instance.levelType.Equals ("LARGE")||
					AIManager.instance.levelType.Equals ("EXTRA_SMALL")) {
					// Rings grow with outerWallSize. For columns 8, size 1 walls x -1 and 8, size
					// 2 adds 0 and 7, size 3 adds 1 and 6, and size 4 adds 2 and 5, leaving floor
					// only at x 3 and 4.
					if (outerWallSize == 1) {
						if (x == -1 || x == columns || y == -1 || y == rows) {
							toInstantiate = outerWallTiles [Random.Range (0, outerWallTiles.Length)];
						}
					} if (outerWallSize == 2) {
						if (x == -1 || x == 0 || x == columns-1 || x == columns || y == -1 || y == 0 || y == rows-1 || y == rows) {
							toInstantiate = outerWallTiles [Random.Range (0, outerWallTiles.Length)];
						}
					} if (outerWallSize == 3) {
						if (x == -1 || x == 0 || x == 1 || x == columns-2 || x == columns-1 || x == columns || y == -1 || y == 0 || y == 1 || y == rows-2 || y == rows-1 || y == rows) {
							toInstantiate = outerWallTiles [Random.Range (0, outerWallTiles.Length)];
						}
					} if (outerWallSize == 4) {
						if (x == -1 || x == 0 || x == 1 || x == 2 || x == columns-3 || x == columns-2 || x == columns-1 || x == columns || y == -1 || y == 0 || y == 1 || y == 2 || y == rows-3 || y == rows-2 || y == rows-1 || y == rows) {
							toInstantiate = outerWallTiles [Random.Range (0, outerWallTiles.Length)];
						}
					}
				}
				if (AIManager.instance.levelType.Equals ("MAZE")) {
					// Any cell the Maze singleton does not report as free becomes a wall, so the
					// layout prepared by AIManager's SetMaze call shapes the board.
					if (x == -1 || x == columns || y == -1 || y == rows || !Maze.instance.IsMazeFreePosition(x, y)) {
						toInstantiate = outerWallTiles [Random.Range (0, outerWallTiles.Length)];
					}
				}
				if (AIManager.instance.levelType.Equals ("SYMBOL")) {
					if (x == -1 || 
						x == 0 || 
						x == 1 || 
						x == columns-2 ||
						x == columns-1 ||
						x == columns ||
						y == -1 || 
						y == 0 || 
						y == 1 || 
						y == rows-2 || 
						y == rows-1 || 
						y == rows) {
						toInstantiate = outerWallTiles [Random.Range (0, outerWallTiles.Length)];
					} else if (SymbolMaze.instance.GetStartPosition().x != x || SymbolMaze.instance.GetStartPosition().y != y) {
						if (SymbolMaze.instance.GetEndPosition().x != x || SymbolMaze.instance.GetEndPosition().y != y) {
							if (SymbolMaze.instance.IsMazeSymbolPosition (x, y)) {
								// Symbol numbers are 1-based, so symbol 1 uses symbolTiles[0];
								// other cells get a random tile from fakeSymbolTiles.
								toInstantiate = symbolTiles [SymbolMaze.instance.GetSymbolForPosition(x, y)-1];
							} else {
								toInstantiate = fakeSymbolTiles [Random.Range (0, fakeSymbolTiles.Length)];
							}
						}
					}
				}
				GameObject instance = Instantiate (toInstantiate, new Vector3 (x, y, 0f), Quaternion.identity) as GameObject;
				instance.transform.SetParent (boardHolder);
			}
		}
	}

	//RANDOM POSITIONS
	Vector3 RandomPosition ()
	{
		Vector3 randomPosition;
		// Removing the drawn entry keeps two objects off the same cell. On an empty list, index 0
		// is out of range and List throws; SetupScene catches this for food and enemies.
		int randomIndex = Random.Range (0, gridPositions.Count);
		randomPosition = gridPositions [randomIndex];
		gridPositions.RemoveAt (randomIndex);
		return randomPosition;
	}

	Vector3 RandomPositionForMaze(){
		// Excludes index 0 and the last index of the maze path. Cells are not removed, so two
		// items can land on the same cell.
		int randomIndex = Random.Range(1, Maze.instance.GetMazeLength()-1);
		Vector3 randomPosition = Maze.instance.GetGridPosition(randomIndex);
		return randomPosition;
	}
	
	Vector3 RandomPositionForSymbol(){
		int randomIndex = Random.Range(1, SymbolMaze.instance.GetMazeLength()-1);
		Vector3 randomPosition = SymbolMaze.instance.GetGridPosition(randomIndex);
		return randomPosition;
	}

	//LAYOUTS
	void LayoutObjectAtRandom (GameObject[] tileArray, int minimum, int maximum)
	{
		// Integer Random.Range excludes its upper bound, hence maximum + 1: Count(4, 7) yields 4
		// to 7 objects.
		int objectCount = Random.Range (minimum, maximum + 1);
		for (int i = 0; i < objectCount; i++) {
			Vector3 randomPosition = RandomPosition ();
			GameObject tileChoice = tileArray [Random.Range (0, tileArray.Length)];
			Instantiate (tileChoice, randomPosition, Quaternion.identity);
		}
	}

	void LayoutObjectAtRandomInMaze (GameObject[] tileArray, int minimum, int maximum)
	{
		int objectCount = Random.Range (minimum, maximum + 1);
		for (int i = 0; i < objectCount; i++) {
			Vector3 randomPosition = RandomPositionForMaze ();
			GameObject tileChoice = tileArray [Random.Range (0, tileArray.Length)];
			Instantiate (tileChoice, randomPosition, Quaternion.identity);
		}
	}

	//////LAYOUT GENERATION BASED ON LEVEL

	public void SetupScene (int level)
	{
		// BoardSetUp must come first, since it sets outerWallSize and the counts that
		// InitialiseList and the layouts read.
		BoardSetUp(level);
		InitialiseList();
		// Walls are placed first, so their cells are gone before food and enemies draw. A SMALL
		// board has 4 cells, which exactly fits 2 walls and 2 food.
		LayoutObjectAtRandom (wallTiles, wallCount.minimum, wallCount.maximum);
		if (AIManager.instance.levelType.Equals ("MAZE")) {
			LayoutObjectAtRandomInMaze (foodTiles, foodCount.minimum, foodCount.maximum);
		} else {
			try {
				LayoutObjectAtRandom (foodTiles, foodCount.minimum, foodCount.maximum);
			} catch (Exception e) {
				Debug.LogError (e.ToString ());
			}
		}
		// The enemy count is exact, not a range; AIManager sets it to 0 for SMALL, MAZE and SYMBOL
		// levels.
		int enemyCount = AIManager.instance.maxEnemiesPerLevel;
		try{
			if (enemyCount>0){
				LayoutObjectAtRandom (enemyTiles, enemyCount, enemyCount);
			}
		}catch(Exception e){
			Debug.LogError("ACA EXPLOTOOO enemyCount["+enemyCount+"]"+e.ToString());
		}
		Vector3 endPosition;
		if (AIManager.instance.levelType.Equals ("MAZE")) {
			endPosition = Maze.instance.GetEndPosition();
		} else if (AIManager.instance.levelType.Equals ("SYMBOL")) {
			endPosition = SymbolMaze.instance.GetEndPosition();
		} else {
			// The exit lies just past the placement range: outerWallSize 1 on an 8 by 8 board
			// gives (7, 7).
			endPosition = new Vector3 (columns - outerWallSize, rows - outerWallSize, 0f);
		}
		Instantiate (exit, endPosition, Quaternion.identity);
		if (AIManager.instance.levelType.Equals ("SYMBOL")) {
			List<int> symbolsToFollow = SymbolMaze.instance.GetSimbolsToFollow();
			int pos = 0;
			foreach(int symbol in symbolsToFollow) {
				GameObject toInstantiate = symbolTiles [symbol-1];
				// The sorting order is set on the prefab in symbolTiles before cloning, so clones
				// carry order 1. Symbols go left to right on row 7 from x 0, in the order to
				// follow.
				SpriteRenderer spr = toInstantiate.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
				spr.sortingOrder = 1;
				Instantiate (toInstantiate, new Vector3 (pos, 7f, 0f), Quaternion.identity);
				pos++;
			}
		}
		// The player is found by name. LARGE sets no position, so the player keeps its current
		// one.
		GameObject player = GameObject.Find("Player");
		if (player != null){
			if (AIManager.instance.levelType.Equals ("SMALL")) {
				player.transform.position = new Vector3(2f, 2f, 0f);
			} if (AIManager.instance.levelType.Equals ("MEDIUM")) {
				player.transform.position = new Vector3(1f, 1f, 0f);
			} if (AIManager.instance.levelType.Equals ("EXTRA_SMALL")) {
				player.transform.position = new Vector3(3f, 3f, 0f);
			} if (AIManager.instance.levelType.Equals ("MAZE")) {
				player.transform.position = Maze.instance.GetStartPosition();
			} if (AIManager.instance.levelType.Equals ("SYMBOL")) {
				player.transform.position = SymbolMaze.instance.GetStartPosition();
			}
		}
		GameObject reflector = GameObject.Find("Reflector");
		// Types without the Reflector disable it and get a torch at (3.5, 3.5), the centre of an 8
		// by 8 board, at z -1.
		if (AIManager.instance.levelType.Equals ("MAZE") || AIManager.instance.levelType.Equals ("EXTRA_SMALL")) {
			if (reflector != null){
				reflector.SetActive(true);
			}
		} else {
			if (reflector != null){
				reflector.SetActive(false);
			}
			Instantiate (torch, new Vector3 (3.5f, 3.5f, -1f), Quaternion.identity);
		}
	}
}
