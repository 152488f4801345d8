/*
 * Button handler that reloads the current scene, restarting this level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipLevelOnClick : MonoBehaviour {

	public void SkipLevel () {
		
		Application.LoadLevel (Application.loadedLevel);
	}
}
