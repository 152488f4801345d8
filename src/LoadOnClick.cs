/*
 * Changes scene either by build index or, when a GameManager exists, through its main-menu method.
 */
using UnityEngine;

public class LoadOnClick : MonoBehaviour {

	public void LoadScene(int level)
    {
        Application.LoadLevel(level);
    }

    public void GoToMainMenu()
    {
        if(GameManager.instance != null)
        {
            GameManager.instance.GotoMainMenu();
        }
    }
}
