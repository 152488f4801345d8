/*
 * Builds bare components on new GameObjects and calls them directly, with no scene: level choice
 * in AIManager, maze and symbol-path generation, the option file round trip and the Graph helpers.
 * Randomness follows the seed GameTest fixes, so results over repeated maze generation repeat.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on and that need no scene.
/// </summary>
public class RulesTests : GameTest
{
	/// <summary>
	/// Names each object after its component type, so an AIManager sits on an object called
	/// AIManager.
	/// </summary>
	static T Make<T> () where T : Component
	{
		return new GameObject (typeof (T).Name).AddComponent<T> ();
	}

	[Fact]
	public void LevelNumberPicksTypeAndLimits ()
	{
		Make<Maze> ();
		Make<SymbolMaze> ();
		AIManager ai = Make<AIManager> ();

		ai.SetLevel (5);
		Assert.Equal ("SMALL", ai.levelType);
		Assert.Equal (0, ai.maxEnemiesPerLevel);
		ai.SetLevel (6);
		Assert.Equal ("MAZE", ai.levelType);
		// The maze level darkens the ambient light; level 100 later checks it is no longer black.
		Assert.Equal (Color.black, RenderSettings.ambientLight);
		ai.SetLevel (9);
		Assert.Equal ("SYMBOL", ai.levelType);
		Assert.Equal (0, ai.maxEnemiesPerLevel);
		ai.SetLevel (25);
		Assert.Equal ("SMALL", ai.levelType);
		Assert.Equal (0, ai.maxHiddenEnemiesPerLevel);
		ai.SetLevel (100);
		Assert.Equal ("SMALL", ai.levelType);
		Assert.Equal (1, ai.maxHiddenEnemiesPerLevel);
		Assert.NotEqual (Color.black, RenderSettings.ambientLight);
	}

	[Fact]
	public void EnemiesGrowWithLog2OfTheLevel ()
	{
		AIManager ai = Make<AIManager> ();
		ai.SetLevel (7);
		Assert.Equal ("MEDIUM", ai.levelType);
		// These counts are the floor of log2 of the level: 7 gives 2, 8 gives 3, 33 gives 5.
		Assert.Equal (2, ai.maxEnemiesPerLevel);
		ai.SetLevel (8);
		Assert.Equal (3, ai.maxEnemiesPerLevel);
		ai.SetLevel (33);
		Assert.Equal ("LARGE", ai.levelType);
		Assert.Equal (5, ai.maxEnemiesPerLevel);
	}

	[Fact]
	public void MazeStartAndEndAreOppositeEndsOfItsCells ()
	{
		Maze maze = Make<Maze> ();
		// Before SetMaze there are no cells, yet the start reads (0, 7) and that spot is not free.
		Assert.Equal (0, maze.GetMazeLength ());
		Assert.Equal (new Vector3 (0, 7, 0), maze.GetStartPosition ());
		Assert.False (maze.IsMazeFreePosition (0, 7));

		HashSet<Vector3> starts = new HashSet<Vector3> ();
		for (int i = 0; i < 40; i++) {
			maze.SetMaze ();
			int last = maze.GetMazeLength () - 1;
			Vector3 start = maze.GetStartPosition (), end = maze.GetEndPosition ();
			starts.Add (start);
			// Either start is cell 0 and end the last cell, or the two are swapped.
			Assert.True (start.Equals (maze.GetGridPosition (0)) ? end.Equals (maze.GetGridPosition (last)) : start.Equals (maze.GetGridPosition (last)) && end.Equals (maze.GetGridPosition (0)));
			Assert.True (maze.IsMazeFreePosition ((int)start.x, (int)start.y));
			Assert.False (maze.IsMazeFreePosition (-1, 7));
		}
		// Exactly two distinct starts over 40 seeded runs: the start took both ends and nothing
		// else.
		Assert.Equal (2, starts.Count);
	}

	[Fact]
	public void SymbolPathIsFollowedInOrderAndAMissRestarts ()
	{
		SymbolMaze symbols = Make<SymbolMaze> ();
		symbols.SetMaze ();
		List<int> sequence = symbols.GetSimbolsToFollow ();
		Vector3 start = symbols.GetStartPosition ();
		// The sequence is two shorter than the cell count; the start cell carries -1 and cell 1
		// carries the first symbol.
		Assert.Equal (symbols.GetMazeLength () - 2, sequence.Count);
		Assert.Equal (-1, symbols.GetSymbolForPosition ((int)start.x, (int)start.y));
		Vector3 first = symbols.GetGridPosition (1);
		Assert.Equal (sequence[0], symbols.GetSymbolForPosition ((int)first.x, (int)first.y));
		Assert.True (symbols.IsMazeSymbolPosition ((int)first.x, (int)first.y));
		Assert.Equal (0, symbols.GetSymbolForPosition (0, 0));

		Assert.True (symbols.IsNextInSecuence (new Symbol (sequence[0], first)));
		// The second step matches on symbol value alone, since its position is an empty vector.
		Assert.True (symbols.IsNextInSecuence (new Symbol (sequence[1], new Vector3 ())));
		Assert.False (symbols.IsNextInSecuence (new Symbol (0, new Vector3 ())));
		// After a wrong symbol is refused, the first symbol is accepted again, so a miss sends the
		// player back to the start of the sequence.
		Assert.True (symbols.IsNextInSecuence (new Symbol (sequence[0], first)));
	}

	[Fact]
	public void OptionsSurviveASaveAndLoad ()
	{
		OptionManager options = Make<OptionManager> ();
		// Adding the component alone creates option.dat with music and sound on.
		Assert.True (File.Exists (OptionFile));
		Assert.True (options.music);
		Assert.True (options.sound);

		options.music = false;
		options.levelToContinue = 7;
		options.maxLevelReached = 12;
		options.Save ();
		options.music = true;
		options.levelToContinue = 0;
		options.Load ();
		Assert.False (options.music);
		Assert.True (options.sound);
		Assert.Equal (7, options.levelToContinue);
		Assert.Equal (12, options.maxLevelReached);
	}

	[Fact]
	public void AShortOptionFileLeavesTheOptionsAsTheyWere ()
	{
		OptionManager options = Make<OptionManager> ();
		options.levelToContinue = 3;
		// Three bytes are too short to read, so Load leaves the fields, including levelToContinue
		// 3, unchanged.
		File.WriteAllBytes (OptionFile, new byte[] { 0, 0, 1 });
		options.Load ();
		Assert.True (options.music);
		Assert.Equal (3, options.levelToContinue);
	}

	[Fact]
	public void GraphHelpersBuildAndReadTheAnswers ()
	{
		Assert.Equal ("/123/picture?g&width=50&height=50&redirect=false", Utils.GetPictureURL ("123", 50, 50));
		Assert.Equal ("/me/picture?g&type=square&redirect=false", Utils.GetPictureURL ("me", type: "square"));
		Assert.Equal ("Ann", Utils.DeserializeJSONProfile ("{\"id\":\"7\",\"first_name\":\"Ann\"}")["first_name"]);
		// A profile without first_name gives an empty dictionary; a data object without url gives
		// null; a missing data key throws KeyNotFoundException.
		Assert.Empty (Utils.DeserializeJSONProfile ("{\"id\":\"7\"}"));
		Assert.Equal ("pic://7", Utils.DeserializePictureURLString ("{\"data\":{\"url\":\"pic://7\",\"is_silhouette\":false}}"));
		Assert.Null (Utils.DeserializePictureURLString ("{\"data\":{}}"));
		Assert.Throws<KeyNotFoundException> (() => Utils.DeserializePictureURLString ("{\"url\":\"pic://7\"}"));
	}
}
