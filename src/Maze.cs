/*
 * Holds ten hand-written sets of free cells on an 8-by-8 grid. Each SetMaze call picks one of
 * twenty variants at random: variants 11 to 20 reuse layouts 1 to 10 with start and end swapped.
 * Awake claims a static instance slot and fills every layout once. SetMaze must run before the
 * query methods, because they read the gridPositions and mazeNumber that it sets.
 * IsMazeFreePosition, GetMazeLength and the two grid getters work on gridPositions, while
 * GetStartPosition and GetEndPosition pick the first or last entry of the chosen layout according
 * to mazeNumber.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Unity component, so the engine calls Awake when it loads; the other public methods are called
/// from outside.
/// </summary>
public class Maze : MonoBehaviour {
    /// <summary>
    /// Stays null until some Maze runs Awake, then refers to the first one that did, giving other
    /// code a single object to query.
    /// </summary>
    public static Maze instance = null;

    /// <summary>
    /// Variant number chosen by SetMaze, from 1 to 20. Before SetMaze it keeps the int default 0,
    /// which sends GetStartPosition and GetEndPosition to their default branches.
    /// </summary>
    private int mazeNumber;

    /// <summary>
    /// Upper bound of the random variant number, twice the ten stored layouts, so each layout is
    /// used once in each direction. A value above 20 would let SetMaze land in its default branch
    /// with an empty grid.
    /// </summary>
    static int MAX_MAZE_COUNT = 20;

    /// <summary>
    /// Each layout list holds the free cells of one maze as whole-number (x, y) with z fixed at 0,
    /// and x and y from 0 to 7. Only the ends of the order carry meaning: in all ten lists index 0
    /// is (0,7,0) and the last entry is (7,0,0), and the position getters use these two as start
    /// and end, so new cells must be added between them.
    /// </summary>
    private List<Vector3> maze1FreePositions;
    private List<Vector3> maze2FreePositions;
    private List<Vector3> maze3FreePositions;
    private List<Vector3> maze4FreePositions;
    private List<Vector3> maze5FreePositions;
    private List<Vector3> maze6FreePositions;
    private List<Vector3> maze7FreePositions;
    private List<Vector3> maze8FreePositions;
    private List<Vector3> maze9FreePositions;
    private List<Vector3> maze10FreePositions;

    /// <summary>
    /// Starts as an empty list, so queries made before SetMaze return false or 0 instead of hitting
    /// a null reference. SetMaze later points this field at one of the layout lists itself, not at
    /// a copy.
    /// </summary>
    private List<Vector3> gridPositions = new List<Vector3> ();

    /// <summary>
    /// Unity calls Awake before any Start method, so the layouts are already filled when a SetMaze
    /// call comes from another object's Start.
    /// </summary>
    void Awake ()
    {
        Debug.Log("Maze:Awake()");

        // The first Maze to wake claims the static slot; a later one destroys its own GameObject.
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            // Unity carries out Destroy at the end of the frame, so the rest of Awake, including
            // InitMazes, still runs on this object.
            Destroy (gameObject);
        }
        // Fills all ten layouts now; SetMaze only swaps references and relies on the lists already
        // existing.
        InitMazes();
    }
    /// <summary>
    /// Builds each layout from literal coordinates. Blank lines only group the entries; Contains
    /// ignores order, and only the first and last entries are read by position. Maze 1 ends with 36
    /// cells, so GetMazeLength returns 36 for variants 1 and 11.
    /// </summary>
    void InitMazes() {
        maze1FreePositions = new List<Vector3>();
        maze1FreePositions.Add(new Vector3(0, 7, 0));
        maze1FreePositions.Add(new Vector3(1, 7, 0));
        maze1FreePositions.Add(new Vector3(2, 7, 0));
        maze1FreePositions.Add(new Vector3(3, 7, 0));
        maze1FreePositions.Add(new Vector3(4, 7, 0));
        maze1FreePositions.Add(new Vector3(5, 7, 0));
        maze1FreePositions.Add(new Vector3(6, 7, 0));
        maze1FreePositions.Add(new Vector3(7, 7, 0));

        maze1FreePositions.Add(new Vector3(0, 2, 0));
        maze1FreePositions.Add(new Vector3(0, 1, 0));
        maze1FreePositions.Add(new Vector3(0, 0, 0));

        maze1FreePositions.Add(new Vector3(1, 6, 0));
        maze1FreePositions.Add(new Vector3(1, 5, 0));
        maze1FreePositions.Add(new Vector3(1, 2, 0));

        maze1FreePositions.Add(new Vector3(2, 5, 0));
        maze1FreePositions.Add(new Vector3(2, 4, 0));
        maze1FreePositions.Add(new Vector3(2, 2, 0));

        maze1FreePositions.Add(new Vector3(3, 4, 0));
        maze1FreePositions.Add(new Vector3(3, 3, 0));
        maze1FreePositions.Add(new Vector3(3, 2, 0));
        maze1FreePositions.Add(new Vector3(3, 1, 0));
        maze1FreePositions.Add(new Vector3(3, 0, 0));

        // A lone cell still counts as free; IsMazeFreePosition only tests membership and never
        // checks that cells connect.
        maze1FreePositions.Add(new Vector3(4, 0, 0));

        maze1FreePositions.Add(new Vector3(5, 0, 0));
        maze1FreePositions.Add(new Vector3(5, 2, 0));
        maze1FreePositions.Add(new Vector3(5, 3, 0));
        maze1FreePositions.Add(new Vector3(5, 4, 0));
        maze1FreePositions.Add(new Vector3(5, 5, 0));

        maze1FreePositions.Add(new Vector3(6, 0, 0));
        maze1FreePositions.Add(new Vector3(6, 2, 0));

        maze1FreePositions.Add(new Vector3(7, 6, 0));
        maze1FreePositions.Add(new Vector3(7, 5, 0));
        maze1FreePositions.Add(new Vector3(7, 4, 0));
        maze1FreePositions.Add(new Vector3(7, 3, 0));
        maze1FreePositions.Add(new Vector3(7, 2, 0));
        maze1FreePositions.Add(new Vector3(7, 0, 0));

        // Maze 2 ends with 29 cells, the shared value of GetMazeLength for variants 2 and 12.
        maze2FreePositions = new List<Vector3>();
        maze2FreePositions.Add(new Vector3(0, 7, 0));
        maze2FreePositions.Add(new Vector3(1, 7, 0));
        maze2FreePositions.Add(new Vector3(2, 7, 0));
        maze2FreePositions.Add(new Vector3(3, 7, 0));
        maze2FreePositions.Add(new Vector3(4, 7, 0));
        maze2FreePositions.Add(new Vector3(5, 7, 0));
        maze2FreePositions.Add(new Vector3(6, 7, 0));
        maze2FreePositions.Add(new Vector3(6, 6, 0));
        maze2FreePositions.Add(new Vector3(7, 6, 0));
        maze2FreePositions.Add(new Vector3(7, 5, 0));
        maze2FreePositions.Add(new Vector3(7, 4, 0));
        maze2FreePositions.Add(new Vector3(6, 4, 0));
        maze2FreePositions.Add(new Vector3(6, 3, 0));
        maze2FreePositions.Add(new Vector3(6, 2, 0));
        maze2FreePositions.Add(new Vector3(6, 1, 0));
        maze2FreePositions.Add(new Vector3(6, 0, 0));

        maze2FreePositions.Add(new Vector3(1, 6, 0));
        maze2FreePositions.Add(new Vector3(1, 5, 0));
        maze2FreePositions.Add(new Vector3(0, 5, 0));

        maze2FreePositions.Add(new Vector3(5, 3, 0));
        maze2FreePositions.Add(new Vector3(4, 3, 0));
        maze2FreePositions.Add(new Vector3(4, 2, 0));
        maze2FreePositions.Add(new Vector3(4, 1, 0));
        maze2FreePositions.Add(new Vector3(3, 1, 0));
        maze2FreePositions.Add(new Vector3(2, 1, 0));
        maze2FreePositions.Add(new Vector3(1, 1, 0));
        maze2FreePositions.Add(new Vector3(0, 1, 0));
        maze2FreePositions.Add(new Vector3(0, 2, 0));

        // The final (7,0,0) is appended after all other cells so that it stays last, which
        // GetEndPosition for variant 2 and GetStartPosition for variant 12 depend on.
        maze2FreePositions.Add(new Vector3(7, 0, 0));

        // Maze 3 ends with 29 cells; like every layout it opens with (0,7,0).
        maze3FreePositions = new List<Vector3>();
        maze3FreePositions.Add(new Vector3(0, 7, 0));
        maze3FreePositions.Add(new Vector3(1, 7, 0));
        maze3FreePositions.Add(new Vector3(2, 7, 0));
        maze3FreePositions.Add(new Vector3(2, 6, 0));
        maze3FreePositions.Add(new Vector3(2, 5, 0));
        maze3FreePositions.Add(new Vector3(1, 5, 0));
        maze3FreePositions.Add(new Vector3(0, 5, 0));
        maze3FreePositions.Add(new Vector3(0, 4, 0));
        maze3FreePositions.Add(new Vector3(0, 3, 0));
        maze3FreePositions.Add(new Vector3(0, 2, 0));
        maze3FreePositions.Add(new Vector3(0, 1, 0));
        maze3FreePositions.Add(new Vector3(0, 0, 0));
        maze3FreePositions.Add(new Vector3(1, 0, 0));
        maze3FreePositions.Add(new Vector3(2, 0, 0));
        maze3FreePositions.Add(new Vector3(3, 0, 0));
        maze3FreePositions.Add(new Vector3(3, 1, 0));
        maze3FreePositions.Add(new Vector3(3, 2, 0));
        maze3FreePositions.Add(new Vector3(4, 2, 0));
        maze3FreePositions.Add(new Vector3(5, 2, 0));
        maze3FreePositions.Add(new Vector3(5, 1, 0));
        maze3FreePositions.Add(new Vector3(5, 0, 0));
        maze3FreePositions.Add(new Vector3(6, 0, 0));

        maze3FreePositions.Add(new Vector3(5, 3, 0));
        maze3FreePositions.Add(new Vector3(5, 4, 0));
        maze3FreePositions.Add(new Vector3(5, 5, 0));
        maze3FreePositions.Add(new Vector3(5, 6, 0));
        maze3FreePositions.Add(new Vector3(6, 6, 0));
        maze3FreePositions.Add(new Vector3(7, 6, 0));

        maze3FreePositions.Add(new Vector3(7, 0, 0));

        // Maze 4 is the smallest layout with 25 cells, so GetGridPosition accepts indexes 0 to 24
        // for variants 4 and 14.
        maze4FreePositions = new List<Vector3>();
        maze4FreePositions.Add(new Vector3(0, 7, 0));
        maze4FreePositions.Add(new Vector3(1, 7, 0));
        maze4FreePositions.Add(new Vector3(1, 6, 0));
        maze4FreePositions.Add(new Vector3(1, 5, 0));
        maze4FreePositions.Add(new Vector3(2, 5, 0));
        maze4FreePositions.Add(new Vector3(2, 4, 0));
        maze4FreePositions.Add(new Vector3(2, 3, 0));
        maze4FreePositions.Add(new Vector3(2, 2, 0));
        maze4FreePositions.Add(new Vector3(1, 2, 0));
        maze4FreePositions.Add(new Vector3(1, 1, 0));
        maze4FreePositions.Add(new Vector3(1, 0, 0));
        maze4FreePositions.Add(new Vector3(2, 0, 0));
        maze4FreePositions.Add(new Vector3(3, 0, 0));
        maze4FreePositions.Add(new Vector3(4, 0, 0));
        maze4FreePositions.Add(new Vector3(5, 0, 0));
        maze4FreePositions.Add(new Vector3(6, 0, 0));
        maze4FreePositions.Add(new Vector3(3, 5, 0));
        maze4FreePositions.Add(new Vector3(4, 5, 0));
        maze4FreePositions.Add(new Vector3(4, 4, 0));
        maze4FreePositions.Add(new Vector3(4, 3, 0));
        maze4FreePositions.Add(new Vector3(4, 2, 0));
        maze4FreePositions.Add(new Vector3(5, 2, 0));
        maze4FreePositions.Add(new Vector3(6, 2, 0));
        maze4FreePositions.Add(new Vector3(7, 2, 0));

        maze4FreePositions.Add(new Vector3(7, 0, 0));


        // Maze 5 ends with 31 cells.
        maze5FreePositions = new List<Vector3>();

        maze5FreePositions.Add(new Vector3(0, 7, 0));
        maze5FreePositions.Add(new Vector3(1, 7, 0));
        maze5FreePositions.Add(new Vector3(1, 6, 0));
        maze5FreePositions.Add(new Vector3(1, 5, 0));
        maze5FreePositions.Add(new Vector3(2, 5, 0));
        maze5FreePositions.Add(new Vector3(3, 5, 0));
        maze5FreePositions.Add(new Vector3(3, 4, 0));
        maze5FreePositions.Add(new Vector3(3, 3, 0));
        maze5FreePositions.Add(new Vector3(4, 3, 0));
        maze5FreePositions.Add(new Vector3(4, 2, 0));
        maze5FreePositions.Add(new Vector3(5, 2, 0));
        maze5FreePositions.Add(new Vector3(6, 2, 0));
        maze5FreePositions.Add(new Vector3(6, 1, 0));
        maze5FreePositions.Add(new Vector3(7, 1, 0));

        maze5FreePositions.Add(new Vector3(2, 3, 0));
        maze5FreePositions.Add(new Vector3(1, 3, 0));
        maze5FreePositions.Add(new Vector3(0, 3, 0));
        maze5FreePositions.Add(new Vector3(0, 2, 0));
        maze5FreePositions.Add(new Vector3(0, 1, 0));
        maze5FreePositions.Add(new Vector3(0, 0, 0));
        maze5FreePositions.Add(new Vector3(1, 0, 0));
        maze5FreePositions.Add(new Vector3(2, 0, 0));
        maze5FreePositions.Add(new Vector3(3, 0, 0));
        maze5FreePositions.Add(new Vector3(4, 0, 0));

        maze5FreePositions.Add(new Vector3(4, 5, 0));
        maze5FreePositions.Add(new Vector3(5, 5, 0));
        maze5FreePositions.Add(new Vector3(6, 5, 0));
        maze5FreePositions.Add(new Vector3(6, 6, 0));
        maze5FreePositions.Add(new Vector3(6, 7, 0));

        // (7,7,0) is added just before the closing (7,0,0), so it is the second-to-last entry and
        // is never returned as a start or end.
        maze5FreePositions.Add(new Vector3(7, 7, 0));
        maze5FreePositions.Add(new Vector3(7, 0, 0));


        // Maze 6 ends with 28 cells.
        maze6FreePositions = new List<Vector3>();

        maze6FreePositions.Add(new Vector3(0, 7, 0));
        maze6FreePositions.Add(new Vector3(1, 7, 0));
        maze6FreePositions.Add(new Vector3(1, 6, 0));
        maze6FreePositions.Add(new Vector3(1, 5, 0));
        maze6FreePositions.Add(new Vector3(1, 4, 0));
        maze6FreePositions.Add(new Vector3(2, 4, 0));
        maze6FreePositions.Add(new Vector3(3, 4, 0));
        maze6FreePositions.Add(new Vector3(3, 5, 0));
        maze6FreePositions.Add(new Vector3(3, 6, 0));
        maze6FreePositions.Add(new Vector3(4, 6, 0));
        maze6FreePositions.Add(new Vector3(5, 6, 0));
        maze6FreePositions.Add(new Vector3(5, 5, 0));
        maze6FreePositions.Add(new Vector3(5, 4, 0));
        maze6FreePositions.Add(new Vector3(5, 3, 0));
        maze6FreePositions.Add(new Vector3(5, 2, 0));
        maze6FreePositions.Add(new Vector3(6, 2, 0));
        maze6FreePositions.Add(new Vector3(7, 2, 0));
        maze6FreePositions.Add(new Vector3(7, 1, 0));

        maze6FreePositions.Add(new Vector3(4, 2, 0));
        maze6FreePositions.Add(new Vector3(3, 2, 0));
        maze6FreePositions.Add(new Vector3(2, 2, 0));
        maze6FreePositions.Add(new Vector3(1, 2, 0));
        maze6FreePositions.Add(new Vector3(0, 2, 0));
        maze6FreePositions.Add(new Vector3(2, 1, 0));
        maze6FreePositions.Add(new Vector3(2, 0, 0));
        maze6FreePositions.Add(new Vector3(1, 0, 0));
        maze6FreePositions.Add(new Vector3(0, 0, 0));

        maze6FreePositions.Add(new Vector3(7, 0, 0));


        // Maze 7 ends with 30 cells.
        maze7FreePositions = new List<Vector3>();

        maze7FreePositions.Add(new Vector3(0, 7, 0));
        maze7FreePositions.Add(new Vector3(0, 6, 0));
        maze7FreePositions.Add(new Vector3(0, 5, 0));
        maze7FreePositions.Add(new Vector3(0, 4, 0));
        maze7FreePositions.Add(new Vector3(1, 4, 0));
        maze7FreePositions.Add(new Vector3(1, 3, 0));
        maze7FreePositions.Add(new Vector3(1, 2, 0));
        maze7FreePositions.Add(new Vector3(1, 1, 0));
        maze7FreePositions.Add(new Vector3(2, 1, 0));
        maze7FreePositions.Add(new Vector3(2, 0, 0));
        maze7FreePositions.Add(new Vector3(3, 0, 0));
        maze7FreePositions.Add(new Vector3(4, 0, 0));
        maze7FreePositions.Add(new Vector3(4, 1, 0));
        maze7FreePositions.Add(new Vector3(4, 2, 0));
        maze7FreePositions.Add(new Vector3(3, 2, 0));
        maze7FreePositions.Add(new Vector3(3, 3, 0));
        maze7FreePositions.Add(new Vector3(3, 4, 0));
        maze7FreePositions.Add(new Vector3(4, 4, 0));
        maze7FreePositions.Add(new Vector3(5, 4, 0));
        maze7FreePositions.Add(new Vector3(6, 4, 0));
        maze7FreePositions.Add(new Vector3(6, 3, 0));
        maze7FreePositions.Add(new Vector3(6, 2, 0));
        maze7FreePositions.Add(new Vector3(6, 1, 0));
        maze7FreePositions.Add(new Vector3(6, 0, 0));
        maze7FreePositions.Add(new Vector3(5, 5, 0));
        maze7FreePositions.Add(new Vector3(5, 6, 0));
        maze7FreePositions.Add(new Vector3(5, 7, 0));
        maze7FreePositions.Add(new Vector3(6, 7, 0));
        maze7FreePositions.Add(new Vector3(7, 7, 0));

        maze7FreePositions.Add(new Vector3(7, 0, 0));

        // Maze 8 is the largest after maze 1, with 32 cells.
        maze8FreePositions = new List<Vector3>();

        maze8FreePositions.Add(new Vector3(0, 7, 0));
        maze8FreePositions.Add(new Vector3(1, 7, 0));
        maze8FreePositions.Add(new Vector3(2, 7, 0));
        maze8FreePositions.Add(new Vector3(2, 6, 0));
        maze8FreePositions.Add(new Vector3(2, 5, 0));
        maze8FreePositions.Add(new Vector3(2, 4, 0));
        maze8FreePositions.Add(new Vector3(1, 4, 0));
        maze8FreePositions.Add(new Vector3(1, 3, 0));
        maze8FreePositions.Add(new Vector3(1, 2, 0));
        maze8FreePositions.Add(new Vector3(2, 2, 0));
        maze8FreePositions.Add(new Vector3(2, 1, 0));
        maze8FreePositions.Add(new Vector3(2, 0, 0));
        maze8FreePositions.Add(new Vector3(3, 0, 0));
        maze8FreePositions.Add(new Vector3(4, 0, 0));
        maze8FreePositions.Add(new Vector3(4, 1, 0));
        maze8FreePositions.Add(new Vector3(4, 2, 0));
        maze8FreePositions.Add(new Vector3(4, 3, 0));
        
        maze8FreePositions.Add(new Vector3(5, 3, 0));
        maze8FreePositions.Add(new Vector3(6, 3, 0));
        maze8FreePositions.Add(new Vector3(6, 2, 0));
        maze8FreePositions.Add(new Vector3(6, 1, 0));
        maze8FreePositions.Add(new Vector3(7, 1, 0));
        maze8FreePositions.Add(new Vector3(3, 5, 0));
        maze8FreePositions.Add(new Vector3(4, 5, 0));
        maze8FreePositions.Add(new Vector3(5, 5, 0));
        maze8FreePositions.Add(new Vector3(6, 5, 0));
        maze8FreePositions.Add(new Vector3(7, 5, 0));
        maze8FreePositions.Add(new Vector3(7, 6, 0));
        maze8FreePositions.Add(new Vector3(7, 7, 0));
        maze8FreePositions.Add(new Vector3(1, 0, 0));

        // (0,0,0) goes in before (7,0,0) so the end corner keeps the last index.
        maze8FreePositions.Add(new Vector3(0, 0, 0));
        maze8FreePositions.Add(new Vector3(7, 0, 0));

        // Maze 9 ends with 30 cells.
        maze9FreePositions = new List<Vector3>();

        maze9FreePositions.Add(new Vector3(0, 7, 0));
        maze9FreePositions.Add(new Vector3(1, 7, 0));

        maze9FreePositions.Add(new Vector3(1, 6, 0));
        maze9FreePositions.Add(new Vector3(1, 5, 0));
        maze9FreePositions.Add(new Vector3(2, 5, 0));
        maze9FreePositions.Add(new Vector3(3, 5, 0));
        maze9FreePositions.Add(new Vector3(3, 4, 0));
        maze9FreePositions.Add(new Vector3(3, 3, 0));
        maze9FreePositions.Add(new Vector3(4, 3, 0));
        maze9FreePositions.Add(new Vector3(5, 3, 0));
        maze9FreePositions.Add(new Vector3(5, 4, 0));
        maze9FreePositions.Add(new Vector3(5, 5, 0));
        maze9FreePositions.Add(new Vector3(6, 5, 0));
        maze9FreePositions.Add(new Vector3(7, 5, 0));
        maze9FreePositions.Add(new Vector3(7, 4, 0));
        maze9FreePositions.Add(new Vector3(7, 3, 0));
        maze9FreePositions.Add(new Vector3(7, 2, 0));
        maze9FreePositions.Add(new Vector3(7, 1, 0));

        maze9FreePositions.Add(new Vector3(2, 3, 0));
        maze9FreePositions.Add(new Vector3(1, 3, 0));
        maze9FreePositions.Add(new Vector3(0, 3, 0));
        maze9FreePositions.Add(new Vector3(0, 2, 0));
        maze9FreePositions.Add(new Vector3(0, 1, 0));
        maze9FreePositions.Add(new Vector3(0, 0, 0));
        maze9FreePositions.Add(new Vector3(3, 2, 0));
        maze9FreePositions.Add(new Vector3(3, 1, 0));
        maze9FreePositions.Add(new Vector3(3, 0, 0));
        maze9FreePositions.Add(new Vector3(2, 0, 0));
        maze9FreePositions.Add(new Vector3(1, 0, 0));

        maze9FreePositions.Add(new Vector3(7, 0, 0));

        // Maze 10 ends with 28 cells.
        maze10FreePositions = new List<Vector3>();

        maze10FreePositions.Add(new Vector3(0, 7, 0));
        maze10FreePositions.Add(new Vector3(0, 6, 0));
        maze10FreePositions.Add(new Vector3(0, 5, 0));
        maze10FreePositions.Add(new Vector3(1, 5, 0));
        maze10FreePositions.Add(new Vector3(2, 5, 0));
        maze10FreePositions.Add(new Vector3(2, 6, 0));
        maze10FreePositions.Add(new Vector3(3, 6, 0));
        maze10FreePositions.Add(new Vector3(4, 6, 0));
        maze10FreePositions.Add(new Vector3(4, 5, 0));
        maze10FreePositions.Add(new Vector3(4, 4, 0));
        maze10FreePositions.Add(new Vector3(4, 3, 0));
        maze10FreePositions.Add(new Vector3(4, 2, 0));
        maze10FreePositions.Add(new Vector3(4, 1, 0));
        maze10FreePositions.Add(new Vector3(4, 0, 0));
        maze10FreePositions.Add(new Vector3(5, 0, 0));
        maze10FreePositions.Add(new Vector3(6, 0, 0));

        maze10FreePositions.Add(new Vector3(2, 4, 0));
        maze10FreePositions.Add(new Vector3(2, 3, 0));
        maze10FreePositions.Add(new Vector3(2, 2, 0));
        maze10FreePositions.Add(new Vector3(2, 1, 0));
        maze10FreePositions.Add(new Vector3(2, 0, 0));
        maze10FreePositions.Add(new Vector3(1, 0, 0));
        maze10FreePositions.Add(new Vector3(0, 0, 0));

        maze10FreePositions.Add(new Vector3(5, 5, 0));
        maze10FreePositions.Add(new Vector3(6, 5, 0));
        maze10FreePositions.Add(new Vector3(6, 6, 0));
        maze10FreePositions.Add(new Vector3(6, 7, 0));

        // Closing corner, the last index used by the start and end getters.
        maze10FreePositions.Add(new Vector3(7, 0, 0));
    }

    /// <summary>
    /// Chooses a variant at random and points gridPositions at its layout. Each call draws again,
    /// so the same variant can come up twice in a row.
    /// </summary>
    public void SetMaze() {
        Debug.Log("Maze:SetMaze()");
        // Unity's integer Random.Range leaves out its upper bound, so the + 1 makes 20 reachable.
        // The result runs from 1 to 20, each value equally likely.
        int n = Random.Range(1, MAX_MAZE_COUNT + 1);
        Debug.Log("Maze:SetMaze: mazeIndex [" + n + "]");
        mazeNumber = n;
        // Variants n and n + 10 share one layout list, so their free cells are identical. They
        // differ only in which corner the start and end getters return. For n = 13 the grid is
        // maze 3's 29 cells, with start (7,0,0) and end (0,7,0).
        switch (mazeNumber) {
            case 1:
                gridPositions = maze1FreePositions;
                break;
            case 2:
                gridPositions = maze2FreePositions;
                break;
            case 3:
                gridPositions = maze3FreePositions;
                break;
            case 4:
                gridPositions = maze4FreePositions;
                break;
            case 5:
                gridPositions = maze5FreePositions;
                break;
            case 6:
                gridPositions = maze6FreePositions;
                break;
            case 7:
                gridPositions = maze7FreePositions;
                break;
            case 8:
                gridPositions = maze8FreePositions;
                break;
            case 9:
                gridPositions = maze9FreePositions;
                break;
            case 10:
                gridPositions = maze10FreePositions;
                break;
            // From here the layouts repeat in the same order; the reversal lives only in
            // GetStartPosition and GetEndPosition.
            case 11:
                gridPositions = maze1FreePositions;
                break;
            case 12:
                gridPositions = maze2FreePositions;
                break;
            case 13:
                gridPositions = maze3FreePositions;
                break;
            case 14:
                gridPositions = maze4FreePositions;
                break;
            case 15:
                gridPositions = maze5FreePositions;
                break;
            case 16:
                gridPositions = maze6FreePositions;
                break;
            case 17:
                gridPositions = maze7FreePositions;
                break;
            case 18:
                gridPositions = maze8FreePositions;
                break;
            case 19:
                gridPositions = maze9FreePositions;
                break;
            case 20:
                gridPositions = maze10FreePositions;
                break;
            // Reached only if MAX_MAZE_COUNT is raised past 20. Every cell then reads as blocked
            // and GetMazeLength returns 0.
            default:
                gridPositions = new List<Vector3> ();
                break;
        }
    }

    /// <summary>
    /// Turns the integer cell into a Vector3 and scans the chosen layout for an exact component
    /// match. The work grows with the layout size, up to 36 comparisons for maze 1. Cells outside 0
    /// to 7 return false, as does every cell before SetMaze.
    /// </summary>
    public bool IsMazeFreePosition(int x, int y)
    {
        // Integers from 0 to 7 convert to float exactly, so the equality used by Contains finds
        // the stored entries without any tolerance.
        Vector3 c = new Vector3 (x, y, 0);
        return gridPositions.Contains(c);
    }

    /// <summary>
    /// Counts free cells in the chosen layout, not the length of a route through it; it returns 0
    /// before SetMaze and from 25 to 36 afterwards.
    /// </summary>
    public int GetMazeLength()
    {
        return gridPositions.Count;
    }

    /// <summary>
    /// Returns the layout list itself. Adding or removing cells through it changes the stored
    /// layout and also its reversed twin variant, which shares the same list.
    /// </summary>
    public List<Vector3> GetGridPositions()
    {
        return gridPositions;
    }

    /// <summary>
    /// Indexes the chosen layout directly. The index must lie from 0 to GetMazeLength() - 1, or
    /// List throws ArgumentOutOfRangeException, which is what happens for any index before SetMaze.
    /// Index 0 gives (0,7,0) and the last index gives (7,0,0) in every layout.
    /// </summary>
    public Vector3 GetGridPosition(int index)
    {
        return gridPositions[index];
    }

    /// <summary>
    /// Returns the first entry for variants 1 to 10 and the last for 11 to 20. Since every layout
    /// begins with (0,7,0) and ends with (7,0,0), the result is always one of those two corners.
    /// </summary>
    public Vector3 GetStartPosition()
    {
        Vector3 s;
        switch (mazeNumber) {
            case 1:
                s = maze1FreePositions[0];
                break;
            case 2:
                s = maze2FreePositions[0];
                break;
            case 3:
                s = maze3FreePositions[0];
                break;
            case 4:
                s = maze4FreePositions[0];
                break;
            case 5:
                s = maze5FreePositions[0];
                break;
            case 6:
                s = maze6FreePositions[0];
                break;
            case 7:
                s = maze7FreePositions[0];
                break;
            case 8:
                s = maze8FreePositions[0];
                break;
            case 9:
                s = maze9FreePositions[0];
                break;
            case 10:
                s = maze10FreePositions[0];
                break;
            case 11:
                // Count - 1 reaches the last entry, which InitMazes always makes (7,0,0), so the
                // reversed variants start at the opposite corner.
                s = maze1FreePositions[maze1FreePositions.Count - 1];
                break;
            case 12:
                s = maze2FreePositions[maze2FreePositions.Count - 1];
                break;
            case 13:
                s = maze3FreePositions[maze3FreePositions.Count - 1];
                break;
            case 14:
                s = maze4FreePositions[maze4FreePositions.Count - 1];
                break;
            case 15:
                s = maze5FreePositions[maze5FreePositions.Count - 1];
                break;
            case 16:
                s = maze6FreePositions[maze6FreePositions.Count - 1];
                break;
            case 17:
                s = maze7FreePositions[maze7FreePositions.Count - 1];
                break;
            case 18:
                s = maze8FreePositions[maze8FreePositions.Count - 1];
                break;
            case 19:
                s = maze9FreePositions[maze9FreePositions.Count - 1];
                break;
            case 20:
                s = maze10FreePositions[maze10FreePositions.Count - 1];
                break;
            // Taken while mazeNumber is still 0, before any SetMaze. It returns the same corner as
            // variants 1 to 10.
            default:
                s = new Vector3(0, 7, 0);
                break;
        }
        // Logs the variant and the chosen start cell through Unity's console.
        Debug.Log("Maze:GetStartPosition: mazeNumber [" + mazeNumber + "] en [ " + s.ToString() + "]");
        return s;
    }

    /// <summary>
    /// Mirrors GetStartPosition: it returns the last entry for variants 1 to 10 and the first for
    /// 11 to 20, so start and end are always opposite ends of the same list. For mazeNumber 7 the
    /// end is (7,0,0); for 17 it is (0,7,0).
    /// </summary>
    public Vector3 GetEndPosition()
    {
        Vector3 e;
        switch (mazeNumber) {
            case 1:
                e = maze1FreePositions[maze1FreePositions.Count - 1];
                break;
            case 2:
                e = maze2FreePositions[maze2FreePositions.Count - 1];
                break;
            case 3:
                e = maze3FreePositions[maze3FreePositions.Count - 1];
                break;
            case 4:
                e = maze4FreePositions[maze4FreePositions.Count - 1];
                break;
            case 5:
                e = maze5FreePositions[maze5FreePositions.Count - 1];
                break;
            case 6:
                e = maze6FreePositions[maze6FreePositions.Count - 1];
                break;
            case 7:
                e = maze7FreePositions[maze7FreePositions.Count - 1];
                break;
            case 8:
                e = maze8FreePositions[maze8FreePositions.Count - 1];
                break;
            case 9:
                e = maze9FreePositions[maze9FreePositions.Count - 1];
                break;
            case 10:
                e = maze10FreePositions[maze10FreePositions.Count - 1];
                break;
            case 11:
                // Reversed variants end on index 0, the (0,7,0) that variants 1 to 10 use as their
                // start.
                e = maze1FreePositions[0];
                break;
            case 12:
                e = maze2FreePositions[0];
                break;
            case 13:
                e = maze3FreePositions[0];
                break;
            case 14:
                e = maze4FreePositions[0];
                break;
            case 15:
                e = maze5FreePositions[0];
                break;
            case 16:
                e = maze6FreePositions[0];
                break;
            case 17:
                e = maze7FreePositions[0];
                break;
            case 18:
                e = maze8FreePositions[0];
                break;
            case 19:
                e = maze9FreePositions[0];
                break;
            case 20:
                e = maze10FreePositions[0];
                break;
            // Taken before SetMaze, when mazeNumber is 0. It matches the end of variants 1 to 10,
            // so the default start and end still form the two opposite corners.
            default:
                e = new Vector3(7, 0, 0);
                break;
        }
        return e;
    }

}
