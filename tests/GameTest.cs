using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty world, with its own config folder (where option.dat goes) and a
/// fixed seed.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string config = Path.Combine (Path.GetTempPath (), "game-tests-" + Guid.NewGuid ().ToString ("N"));

	protected GameTest ()
	{
		Environment.SetEnvironmentVariable ("XDG_CONFIG_HOME", config);
		Host.Reset ();
		UnityEngine.Random.InitState (1);
		Facebook.IOSFacebook.account = null;
	}

	protected string OptionFile {
		get { return Path.Combine (Application.persistentDataPath, "option.dat"); }
	}

	/// <summary>
	/// Runs a command of the example, as a player types it; fails when the example refuses it.
	/// </summary>
	protected static void Run (params string[] commands)
	{
		foreach (string command in commands)
			Assert.Null (Program.Execute (command));
	}

	protected static T Find<T> (string name)
	{
		GameObject found = GameObject.Find (name);
		Assert.NotNull (found);
		return found.GetComponent<T> ();
	}

	public void Dispose ()
	{
		Host.Reset ();
		if (Directory.Exists (config))
			Directory.Delete (config, true);
	}
}
