/*
 * Drives the menu's Facebook controls with scripted clicks and waits. It checks which panels can
 * be found, the GUI labels in Host.drawn and what the brag call writes to the error stream.
 * Setting Facebook.IOSFacebook.account before Program.Start lets Login succeed, and the test that
 * sets none expects the player to stay signed out.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 21 and 22: the menu's Facebook object, signing in through the SDK's stand-in.
/// </summary>
public class FacebookTests : GameTest
{
	static void LoseAGame ()
	{
		Find<Button> ("Play").onClick ();
		Host.RunFrames (1);
		// One energy point left, so the first step after the 2.5-second wait ends the game.
		GameManager.instance.playerFoodPoints = 1;
		Run ("wait 2.5", "right");
	}

	[Fact]
	public void LoginShowsTheNameThePanelsAndThePicture ()
	{
		Facebook.IOSFacebook.account = "Explorer";
		Program.Start ();
		Assert.NotNull (GameObject.Find ("LoginPanel"));
		Assert.Null (GameObject.Find ("UserPanel"));
		Run ("click Login");
		Assert.Equal ("Explorer", Find<Text> ("FacebookUsername").text);
		Assert.NotNull (GameObject.Find ("LogoutPanel"));
		Assert.NotNull (Find<Image> ("FacebookImage").sprite);
		Assert.Null (GameObject.Find ("LoginPanel"));
	}

	[Fact]
	public void InviteShowsAPopupMessageLogoutSignsOutAndBragPostsAfterAGameOver ()
	{
		Facebook.IOSFacebook.account = "Explorer";
		Program.Start ();
		Run ("click Login", "click Invite");
		Assert.Contains ("label: Invite sent", Host.drawn);
		Run ("wait 2.5");
		Assert.Empty (Host.drawn);
		Run ("click Logout");
		Assert.NotNull (GameObject.Find ("LoginPanel"));
		Assert.False (FacebookLoader.instance.IsLoggedIn ());

		Run ("click Login");
		LoseAGame ();
		// The brag text goes to Console.Error, so the test points it at a StringWriter and
		// restores it in finally, even when the click throws.
		StringWriter log = new StringWriter ();
		TextWriter error = Console.Error;
		Console.SetError (log);
		try {
			Run ("click Brag");
		} finally {
			Console.SetError (error);
		}
		Assert.Contains ("I just survived 1  levels", log.ToString ());
		Assert.Contains ("192x192.png", log.ToString ());
	}

	[Fact]
	public void LoginWithNoAccountStaysSignedOut ()
	{
		Program.Start ();
		Run ("click Login");
		Assert.NotNull (GameObject.Find ("LoginPanel"));
		Assert.Null (GameObject.Find ("UserPanel"));
		Assert.False (FacebookLoader.instance.IsLoggedIn ());
		LoseAGame ();
		Assert.Null (GameObject.Find ("BragPanel"));
	}
}
