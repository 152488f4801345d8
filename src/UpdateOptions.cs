using UnityEngine;
using UnityEngine.UI;


public class UpdateOptions : MonoBehaviour {
	//We get the toggle in this script
	public Toggle musicToggle;

	//We get the toggle in this script
	public Toggle soundToggle;


	void Awake () {
		//Set the state according to what player previously had
		if (OptionManager.instance != null) {
			// Load runs first so the toggles show stored values; with no OptionManager, the
			// toggles keep their scene state.
			OptionManager.instance.Load ();
			musicToggle.isOn = OptionManager.instance.music;
			soundToggle.isOn = OptionManager.instance.sound;
			Debug.Log ("music [" + musicToggle + "]");
			Debug.Log ("sound [" + soundToggle + "]");
		}
	}

	public void SaveOptions(){
		try{
			//Get our assigned settings and set them as so
			OptionManager.instance.music = musicToggle.isOn;
			OptionManager.instance.sound = soundToggle.isOn;


			//Save our Option Manager
			OptionManager.instance.Save();

			//Then update our Sound Manager with the proper values
			SoundManager.instance.SetMusic(OptionManager.instance.music);
			SoundManager.instance.SetSound(OptionManager.instance.sound);

			SoundManager.instance.SetMusicActive(OptionManager.instance.music);
			SoundManager.instance.SetSoundActive (OptionManager.instance.sound);
		}catch(System.Exception e){
			Debug.Log (e.Message );
			// Reached for example when OptionManager.instance is null; the toggles still reach
			// SoundManager, but the Active calls are skipped.
			SoundManager.instance.SetMusic(musicToggle.isOn);
			SoundManager.instance.SetSound(soundToggle.isOn);
		}
	}

}
