/*
 * Creates whichever of the game manager, maze, symbol maze and AI manager objects are missing when
 * this scene wakes, and starts the main theme if a sound manager exists.
 */
using UnityEngine;

public class Loader : MonoBehaviour 
{
	public GameObject gameManager;
    public GameObject aiManager;
    public GameObject maze;
    public GameObject symbolMaze;

	void Awake () 
    {
		Debug.Log("Loader:Awake()");
		if(GameManager.instance == null)
			Instantiate(gameManager);

        if(SoundManager.instance != null)
        {
            SoundManager.instance.PlayMainTheme();
        }

        if(Maze.instance == null)
        {
            Instantiate(maze);
        }

        if(SymbolMaze.instance == null)
        {
            Instantiate(symbolMaze);
        }

        if(AIManager.instance == null)
        {
            Instantiate(aiManager);
            // Reads the level from GameManager.instance, which is instantiated above when missing.
            AIManager.instance.SetLevel(GameManager.instance.GetLevel());
        }
	}
}
