/*
 * Button handler that hands pausing off to the game manager.
 */
using UnityEngine;

public class PauseOnClick : MonoBehaviour {

	public void PauseGame () {
		GameManager.instance.PauseGame();
	}
}
