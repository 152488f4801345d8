/*
 * Ensures the options and sound singletons exist, and gives a newly made sound object its music
 * and effect settings from the loaded options.
 */
using UnityEngine;

public class MusicLoader : MonoBehaviour {

	public GameObject optionManager;
	public GameObject soundManager;
	
	// Use this for initialization
	void Awake () {
		if(OptionManager.instance == null){
			Instantiate (optionManager);
		}

		if(SoundManager.instance == null){
			Instantiate (soundManager);
			// OptionManager.instance is already set here because Instantiate runs the new object's
			// Awake before returning.
			SoundManager.instance.SetMusic(OptionManager.instance.music);
			SoundManager.instance.SetSound(OptionManager.instance.sound);
			SoundManager.instance.SetMusicActive(OptionManager.instance.music);
			SoundManager.instance.SetSoundActive(OptionManager.instance.sound);
		}
	}
}
