/*
 * Looks up the FadeInManager on the assigned Text in Awake; FadeText starts its fade-in only when
 * one was found.
 */
using UnityEngine;

public class TextFader: MonoBehaviour {
	public UnityEngine.UI.Text textToFade;
	private FadeInManager fadeInScript;

	void  Awake (){
		fadeInScript=textToFade.GetComponent<FadeInManager>();
	}

	public void FadeText(){
		if (fadeInScript != null) {
			fadeInScript.FadeIn ();
		}
	}
}
