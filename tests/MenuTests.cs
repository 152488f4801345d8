/*
 * Drives the menu scene through Program.Start and typed commands, then checks option.dat, the
 * toggles, the music source and which panels exist. Each test starts from the empty world and
 * fresh config folder that GameTest sets up, so the first Start in a test finds no option file.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 1 to 5: the menu scene as the example builds it.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Whether music is on is judged by the music source actually playing, not by the stored
	/// option.
	/// </summary>
	static bool MusicPlays {
		get { return SoundManager.instance.musicSource.isPlaying; }
	}

	[Fact]
	public void FirstStartWritesDefaultOptionsAndALaterStartLoadsThem ()
	{
		Program.Start ();
		// With no file, Start writes ten bytes, with the first two (music and sound) set on and
		// the rest zero.
		Assert.Equal (new byte[] { 1, 1, 0, 0, 0, 0, 0, 0, 0, 0 }, File.ReadAllBytes (OptionFile));
		Assert.True (MusicPlays);

		File.WriteAllBytes (OptionFile, new byte[] { 0, 1, 2, 0, 0, 0, 3, 0, 0, 0 });
		// The file is rewritten between the two Starts, so the second reads it: first byte 0 turns
		// music off, and the 2 in the third byte comes back as levelToContinue.
		Host.Reset ();
		Program.Start ();
		Assert.False (OptionManager.instance.music);
		Assert.Equal (2, OptionManager.instance.levelToContinue);
		Assert.False (MusicPlays);
	}

	[Fact]
	public void OptionsShowTheSavedTogglesAndSaveWritesThemAndSetsTheMusic ()
	{
		File.WriteAllBytes (OptionFile, new byte[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
		Program.Start ();
		Run ("click Options");
		Assert.True (Find<Toggle> ("MusicToggle").isOn);
		Assert.False (Find<Toggle> ("SoundToggle").isOn);

		Run ("click MusicToggle", "click SoundToggle", "click Save");
		// Only the first two bytes, music then sound, are compared after both toggles flip.
		Assert.Equal (new byte[] { 0, 1 }, File.ReadAllBytes (OptionFile)[0..2]);
		Assert.False (MusicPlays);
		Run ("click MusicToggle", "click Save", "click Close");
		Assert.True (MusicPlays);
		Assert.Null (GameObject.Find ("OptionsPanel"));
	}

	[Fact]
	public void SaveWithNoOptionManagerStillSetsTheMusic ()
	{
		Program.Start ();
		Run ("click Options", "click MusicToggle");
		// With the manager gone, the music still stops on Save, while the file keeps the music
		// byte of 1 that Start wrote.
		OptionManager.instance = null;
		Run ("click Save");
		Assert.False (MusicPlays);
		Assert.Equal (1, File.ReadAllBytes (OptionFile)[0]);
	}

	[Fact]
	public void TheThemePlaysWithMusicOnAndEffectsOnlyWithSoundOn ()
	{
		Program.Start ();
		Run ("click Options", "click SoundToggle", "click Save", "click Close", "click Play", "wait 1");
		// Stopping the theme by hand lets the later check show that skipping the level starts it
		// again.
		SoundManager.instance.musicSource.Stop ();
		Run ("right");
		Assert.False (SoundManager.instance.efxSource.isPlaying);
		// With sound off, the move still picks a footstep clip but leaves the effect source
		// silent.
		Assert.Equal ("Footstep", SoundManager.instance.efxSource.clip.name.Substring (0, 8));

		OptionManager.instance.sound = true;
		Run ("click PauseButton", "click Skip");
		Assert.True (MusicPlays);
		Host.SetAxis ("Horizontal", 1f);
		Host.RunFrames (1);
		Assert.True (SoundManager.instance.efxSource.isPlaying);
	}

	[Fact]
	public void AboutShowsItsFiveLines ()
	{
		Program.Start ();
		Run ("click About");
		Assert.Equal ("Survive\nthe temple\nof doom\nv1.0.1\nZENTEDOR Games", Find<Text> ("AboutText").text);
		Run ("click Close");
		Assert.Null (GameObject.Find ("AboutText"));
	}

	[Fact]
	public void ExitEndsTheProgram ()
	{
		Program.Start ();
		Run ("click Exit");
		Assert.True (Host.quit);
	}
}
