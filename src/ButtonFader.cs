/*
 * Calls FadeIn on buttonToFade's FadeInManager, which Awake caches, whenever FadeButton runs.
 */
using UnityEngine;

public class ButtonFader : MonoBehaviour {

	public GameObject buttonToFade;
	private FadeInManager fadeInScript;

	void Awake(){
		fadeInScript = buttonToFade.GetComponent<FadeInManager> ();
	}

	public void FadeButton () {
		if (fadeInScript != null) {
			fadeInScript.FadeIn ();
		}
	}
}
