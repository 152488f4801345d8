/*
 * Single persistent audio player for effects and music. Whether anything plays is checked against
 * the options at play time, while Pause and Resume use their own saved active flags.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource efxSource;
	public AudioSource musicSource;

	private bool isMusicActive;
	private bool isSoundActive;

	public float lowPitchRange = .95f;
	public float highPitchRange = 1.05f;

	public static SoundManager instance = null ;

	void Awake(){
		if (instance == null) {
			instance = this;
		}else if(instance != this){
			Destroy(gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}

	public void PlaySingle(AudioClip clip){
		efxSource.clip = clip;

		if (OptionManager.instance.sound) {
			efxSource.Play();			
		}
	}

	public void PlayMainTheme(){
		if (OptionManager.instance.music) {
			if(!musicSource.isPlaying){
				musicSource.Play();
			}			
		}	
	}

	public void RandomizeSfx(params AudioClip[] clips){
		// Int Range excludes the max, so the index can land on any clip, and pitch varies between
		// 0.95 and 1.05 by default.
		int randomIndex = UnityEngine.Random.Range (0, clips.Length);
		
		float randomPitch = UnityEngine.Random.Range (lowPitchRange, highPitchRange);
		
		efxSource.pitch = randomPitch;

		efxSource.clip = clips [randomIndex];

		if (OptionManager.instance.sound) {
			efxSource.Play ();			
		}
	}

	public void SetMusic(bool value){
		if(value == false){
			if(musicSource.isPlaying){
				musicSource.Stop();
			}
		}else{
			musicSource.Play();
		}
	}

	/// <summary>
	/// Only logs; effect muting comes from the options check in PlaySingle and RandomizeSfx.
	/// </summary>
	public void SetSound(bool value){
		Debug.Log ("SetSound("+value+")");
	}

	public void SetMusicActive(bool value){
		this.isMusicActive = value;
	}

	public void SetSoundActive(bool value){
		this.isSoundActive = value;
	}

	public void Pause(){
		SetMusic (false);
		SetSound (false);
	}

	/// <summary>
	/// Music restarts only if SetMusicActive(true) was called earlier.
	/// </summary>
	public void Resume(){
		if (isMusicActive) {
			SetMusic (true);
		}

		if (isSoundActive) {
			SetSound (true);			
		}
	}
}
