/*
 * Holds one of twenty hard-coded paths through a grid and checks that the player steps on the
 * path's symbols in order. SetMaze picks a maze number at random, and InitMaze fills gridPositions
 * with an ordered list of cells. The first and last cells are marked -1 as start and end, and the
 * cells between carry the symbols to follow. IsNextInSecuence compares each collected symbol with
 * the entry at symbolIndex: it advances on a match, and otherwise it rewinds the index and sends
 * the player back to the start cell. The other public methods look up that same list by grid
 * coordinate or by index. Until SetMaze runs the list is empty, so coordinate lookups find nothing
 * and the index-based getters throw.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SymbolMaze : MonoBehaviour
{
	/// <summary>
	/// Static handle to the first SymbolMaze whose Awake ran; it stays null until then.
	/// </summary>
	public static SymbolMaze instance=null;
	/// <summary>
	/// Selects the case in InitMaze; it stays 0 until SetMaze assigns a value from 1 to 20.
	/// </summary>
	private int mazeNumber;

	/// <summary>
	/// Ordered path of the current maze: index 0 is the start cell and the last index is the end
	/// cell, both with symbol -1, and the entries between must be stepped on in list order. In
	/// every maze, consecutive cells differ by one step along x or y, and all coordinates lie from
	/// 2 to 5.
	/// </summary>
	List<Symbol>  gridPositions = new List<Symbol> ();
	/// <summary>
	/// Collects the symbol values of objects registered through AddSymbol.
	/// </summary>
	List<int>  symbols = new List<int> ();
	//arranca desde 1 porque la posicion 0 siempre es con el simbolo -1
	//entonces no importa si no pasa por ella.
	private int symbolIndex = 1;
	/// <summary>
	/// Upper bound of SetMaze's random pick; it matches the twenty numbered cases in InitMaze, so
	/// raising it without adding cases would select the empty default.
	/// </summary>
	private static int MAX_MAZE_COUNT = 20;

	/// <summary>
	/// Player found by tag in Start; IsNextInSecuence moves the player back only when this is not
	/// null.
	/// </summary>
	private Player playerScript;

	void Awake ()
	{
		// Keeps the first instance and destroys the whole game object of any later copy, so one
		// maze serves the scene.
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy (gameObject); 
	}

	void Start(){
		// The scene needs an object tagged Player when this runs, since the result is used without
		// a null check.
		playerScript = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
	}

	/// <summary>
	/// Rebuilds gridPositions from scratch for mazeNumber, so nothing from a previous maze
	/// survives, then rewinds symbolIndex. Mazes 1 to 10 run from (2,2) to (5,5); mazes 11 to 20
	/// run the other way, from (5,5) to (2,2).
	/// </summary>
	private void InitMaze(){
		gridPositions = new List<Symbol> ();
		switch (mazeNumber) {
		// Maze 1 path: start at (2,2), then symbols 1 to 7 at (3,2), (4,2), (4,3), (3,3), (3,4),
		// (4,4), (4,5), then end at (5,5).
		case 1:
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(3, 2, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(4, 2, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(4, 3, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(3, 3, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(3, 4, 0f)));
			gridPositions.Add ( new Symbol(6, new Vector3(4, 4, 0f)));
			gridPositions.Add ( new Symbol(7, new Vector3(4, 5, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			break;
		// Symbols need not rise along the path: here 5 at (3,5) must be taken before 4 at (4,5),
		// because the order comes from list position, not from the value.
		case 2:
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(2, 3, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(2, 4, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(2, 5, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(3, 5, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(4, 5, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			break;
		case 3:
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(2, 3, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(3, 3, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(3, 4, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(4, 4, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(4, 5, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			break;
		case 4:
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(3, 2, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(4, 2, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(5, 2, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(5, 3, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(5, 4, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			break;
		case 5:
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(3, 2, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(4, 2, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(4, 3, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(4, 4, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(4, 5, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			break;
		case 6:
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(3, 2, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(3, 3, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(3, 4, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(3, 5, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(4, 5, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			break;
		case 7:
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(2, 3, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(2, 4, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(3, 4, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(3, 3, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(4, 3, 0f)));
			gridPositions.Add ( new Symbol(6, new Vector3(5, 3, 0f)));
			gridPositions.Add ( new Symbol(7, new Vector3(5, 4, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			break;
		case 8:
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(2, 3, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(2, 4, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(2, 5, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(3, 5, 0f)));
			gridPositions.Add ( new Symbol(6, new Vector3(4, 5, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(4, 4, 0f)));
			gridPositions.Add ( new Symbol(7, new Vector3(5, 4, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			break;
		case 9:
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(3, 2, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(4, 2, 0f)));
			gridPositions.Add ( new Symbol(6, new Vector3(4, 3, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(4, 4, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(3, 4, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(2, 4, 0f)));
			gridPositions.Add ( new Symbol(7, new Vector3(2, 5, 0f)));
			gridPositions.Add ( new Symbol(8, new Vector3(3, 5, 0f)));
			gridPositions.Add ( new Symbol(9, new Vector3(4, 5, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			break;
		case 10:
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(3, 2, 0f)));
			gridPositions.Add ( new Symbol(6, new Vector3(4, 2, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(5, 2, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(5, 3, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(4, 3, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(4, 4, 0f)));
			gridPositions.Add ( new Symbol(7, new Vector3(5, 4, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			break;
		// From here on the start entry is (5,5); this maze is maze 1's path walked backwards, with
		// symbols 7 down to 1.
		case 11:
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			gridPositions.Add ( new Symbol(7, new Vector3(4, 5, 0f)));
			gridPositions.Add ( new Symbol(6, new Vector3(4, 4, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(3, 4, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(3, 3, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(4, 3, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(4, 2, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(3, 2, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			break;
		case 12:
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(4, 5, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(3, 5, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(2, 5, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(2, 4, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(2, 3, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			break;
		case 13:
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(4, 5, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(4, 4, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(3, 4, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(3, 3, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(2, 3, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			break;
		case 14:
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(5, 4, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(5, 3, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(5, 2, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(4, 2, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(3, 2, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			break;
		case 15:
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(4, 5, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(4, 4, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(4, 3, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(4, 2, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(3, 2, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			break;
		case 16:
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(4, 5, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(3, 5, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(3, 4, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(3, 3, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(3, 2, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			break;
		case 17:
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			gridPositions.Add ( new Symbol(7, new Vector3(5, 4, 0f)));
			gridPositions.Add ( new Symbol(6, new Vector3(5, 3, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(4, 3, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(3, 3, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(3, 4, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(2, 4, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(2, 3, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			break;
		case 18:
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(5, 4, 0f)));
			gridPositions.Add ( new Symbol(6, new Vector3(4, 4, 0f)));
			gridPositions.Add ( new Symbol(7, new Vector3(4, 5, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(3, 5, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(2, 5, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(2, 4, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(2, 3, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			break;
		case 19:
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			gridPositions.Add ( new Symbol(9, new Vector3(4, 5, 0f)));
			gridPositions.Add ( new Symbol(8, new Vector3(3, 5, 0f)));
			gridPositions.Add ( new Symbol(7, new Vector3(2, 5, 0f)));
			gridPositions.Add ( new Symbol(6, new Vector3(2, 4, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(3, 4, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(4, 4, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(4, 3, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(4, 2, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(3, 2, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			break;
		case 20:
			gridPositions.Add ( new Symbol(-1, new Vector3(5, 5, 0f)));
			gridPositions.Add ( new Symbol(4, new Vector3(5, 4, 0f)));
			gridPositions.Add ( new Symbol(3, new Vector3(4, 4, 0f)));
			gridPositions.Add ( new Symbol(5, new Vector3(4, 3, 0f)));
			gridPositions.Add ( new Symbol(7, new Vector3(5, 3, 0f)));
			gridPositions.Add ( new Symbol(6, new Vector3(5, 2, 0f)));
			gridPositions.Add ( new Symbol(2, new Vector3(4, 2, 0f)));
			gridPositions.Add ( new Symbol(1, new Vector3(3, 2, 0f)));
			gridPositions.Add ( new Symbol(-1, new Vector3(2, 2, 0f)));
			break;
		// SetMaze never lands here, since its pick is 1 to 20; an empty list would make every
		// index-based getter throw.
		default:
			gridPositions = new List<Symbol> ();
			break;
		}
		// Rewound here so that a new maze never continues the count of the previous one.
		symbolIndex = 1;
	}

	/// <summary>
	/// Places the Symbol component of the given object at (x, y, 0) on the board and appends its
	/// symbol value to symbols; the object needs a component named Symbol.
	/// </summary>
	public void AddSymbol(GameObject symbol,int x,int y){
		Symbol simboloScript = symbol.GetComponent ("Symbol") as Symbol;
		simboloScript.SetPositionOnBoard (new Vector3(x, y, 0f));
		symbols.Add (simboloScript.symbol);
	}

	//debe avanzar en la secuencia para poder tomar el simbolo
	public bool IsNextInSecuence(Symbol otherSymbol){
		// Precondition: a maze is loaded and symbolIndex is below the list length, otherwise the
		// indexer throws.
		bool match = false;
		// Example with maze 2 (path 1, 2, 3, 5, 4): after taking 1, 2 and 3, symbolIndex is 4, so
		// the expected entry is 5 at (3,5). Offering 4 instead rewinds to index 1 and moves the
		// player to (2,2). After the last symbol matches, symbolIndex points at the end entry. The
		// comparison uses Symbol.Equals.
		Symbol symbolSecuence = gridPositions [symbolIndex];
		if (symbolSecuence.Equals (otherSymbol)) {
			symbolIndex++;
			match=true;
		} else {
			//si falla debe volver al principio del laberinto
			ResetIndex ();
			// A mismatch always rewinds the index, but the player is moved back to
			// gridPositions[0] only when Start found a Player component.
			if (playerScript != null) {
				playerScript.ResetPlayer (GetStartPosition());
			}
		}
		return match;
	}

	/// <summary>
	/// Restarts the sequence without moving the player.
	/// </summary>
	public void ResetIndex(){
		symbolIndex = 1;
	}

	/// <summary>
	/// Linear scan that stops at the first entry whose board x and y equal the arguments; the start
	/// and end cells count as maze positions too.
	/// </summary>
	public bool IsMazeSymbolPosition(int x, int y){
		bool find = false;
		for (int i = 0; i < gridPositions.Count && !find; i++) {
			Vector3 point = gridPositions [i].GetPositionOnBoard ();
			if (point.x == x && point.y == y)
				find = true;
		}

		return find;
	}

	/// <summary>
	/// Returns the symbol of the first entry at (x, y): -1 for the start or end cell, the path
	/// symbol for any other cell on the path, and 0 for a cell off the path, a value no maze uses.
	/// In maze 1, (3,3) gives 4.
	/// </summary>
	public int GetSymbolForPosition(int x, int y){
		bool find = false;
		int symbol = 0;
		for (int i = 0; i < gridPositions.Count && !find; i++) {
			Vector3 point = gridPositions [i].GetPositionOnBoard ();
			if (point.x == x && point.y == y){
				find = true;
				symbol = gridPositions [i].symbol;
			}
		}
		return symbol;
	}

	/// <summary>
	/// Counts the start and end cells too, so maze 1 gives 9 for its 7 symbols.
	/// </summary>
	public int GetMazeLength(){
		return gridPositions.Count;
	}

	/// <summary>
	/// Index 0 is the start cell and GetMazeLength() - 1 is the end cell; out-of-range indices
	/// throw.
	/// </summary>
	public Vector3 GetGridPosition(int index){
		return gridPositions[index].GetPositionOnBoard();
	}


	public void SetMaze(){
		// Random.Range with int arguments excludes the upper bound, so the pick runs from 1 to
		// MAX_MAZE_COUNT inclusive.
		mazeNumber = UnityEngine.Random.Range(1, MAX_MAZE_COUNT + 1);
		InitMaze ();
	}

	/// <summary>
	/// Where IsNextInSecuence sends the player after a wrong symbol: (2,2) for mazes 1 to 10 and
	/// (5,5) for mazes 11 to 20.
	/// </summary>
	public Vector3 GetStartPosition(){
		return gridPositions [0].GetPositionOnBoard ();
	}

	/// <summary>
	/// The opposite corner: (5,5) for mazes 1 to 10 and (2,2) for mazes 11 to 20.
	/// </summary>
	public Vector3 GetEndPosition(){
		return gridPositions [gridPositions.Count-1].GetPositionOnBoard ();
	}

	/// <summary>
	/// Builds a fresh list on each call, holding the symbols between start and end in path order.
	/// Maze 4 gives 1, 5, 3, 4, 2, and maze 11 gives 7, 6, 5, 4, 3, 2, 1. An empty maze yields an
	/// empty list.
	/// </summary>
	public List<int> GetSimbolsToFollow(){
		List<int> simbolsToFollow = new List<int> ();
		for (int i = 1; i < gridPositions.Count-1; i++) {
			simbolsToFollow.Add(gridPositions[i].symbol);
		}
		return simbolsToFollow;
	}

}
