/*
 * Button handler that hands resuming off to the game manager.
 */
using UnityEngine;

public class ResumeOnClick : MonoBehaviour {

	public void ResumeGame () {
		GameManager.instance.ResumeGame();
	}
}
