using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BelriTra;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the start's scenes as a player does, through the engine stand-in.
/// </summary>
public class GameTests {

	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Console.SetOut is process-wide, so every test's output lands in this writer; that is also
	/// why the assembly turns off parallel runs. Seed 0 repeats the same Random.Range sequence in
	/// every test.
	/// </summary>
	public GameTests() {
		Console.SetOut(output);
		UnityEngine.Random.seed = 0;
	}

	/// <summary>
	/// Throws a NullReferenceException if no object has that name, so a name in a failing assertion
	/// may never have been found.
	/// </summary>
	static T Find<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Counts only lines written since this test's constructor, so each count grows across the
	/// test.
	/// </summary>
	int Sounds(string clip) {
		return Regex.Matches(output.ToString(), "sound: " + clip + "\n").Count;
	}

	/// <summary>
	/// The splash is still showing at 2.9 seconds and the menu is showing at 3.1. The menu's label
	/// shows the value stored under "Highscore".
	/// </summary>
	[Fact]
	public void SplashGivesWayToTheMenuWhichShowsTheSavedHighScore() {
		PlayerPrefs.SetInt("Highscore", 7);
		Program.Load("Scene.Splash");
		Assert.StartsWith("Scene.Splash:", Program.Run("wait 2.9"));
		string menu = Program.Run("wait 0.2");
		Assert.StartsWith("Scene.MainMenu:", menu);
		Assert.Contains("HighScoreLabel: 7", menu);
	}

	/// <summary>
	/// Each move is played once, so the Path2 count is still 1 after the tap while paused. Moves
	/// are spaced 0.3 seconds apart.
	/// </summary>
	[Fact]
	public void TapOrClickOnAPathMovesTheShipThereButNotWhilePaused() {
		Program.Load("Scene.MainLevel");
		Assert.Contains("ship at x 0", Program.Run("tap Path1"));
		Assert.Equal(1, Sounds("Sound.Path1"));
		Program.Run("wait 0.3");
		Assert.Contains("ship at x 2", Program.Run("tap Path2"));
		Program.Run("wait 0.3");
		Assert.Contains("ship at x -2", Program.Run("click Path0"));
		Assert.Equal(1, Sounds("Sound.Path0"));
		Program.Run("wait 0.3");
		Program.Run("press Pause");
		Assert.Contains("ship at x -2", Program.Run("tap Path2"));
		Assert.Contains("ship at x -2", Program.Run("click Path1"));
		Assert.Equal(1, Sounds("Sound.Path2"));
		Program.Run("press Pause");
		Program.Run("wait 3.1");
	}

	/// <summary>
	/// With the ship on Path2, the score is still 0 at 5 seconds and 1 at 6 seconds. Obstacle1-0
	/// and Obstacle1-1 take the Scored material, while Obstacle2-1 keeps its own. Path2 is left at
	/// alpha 0.75 and the other paths fade to 0 or below.
	/// </summary>
	[Fact]
	public void PassingARowThroughItsFreeLaneScoresOnceAndPaintsItsObstacles() {
		Program.Load("Scene.MainLevel");
		Program.Run("tap Path2");
		Assert.Contains("score 0,", Program.Run("wait 5"));
		string passed = Program.Run("wait 1");
		Assert.Contains("score 1,", passed);
		Assert.DoesNotContain("stopped", passed);
		Assert.Equal(1, Sounds("Sound.OnScore"));
		Assert.Equal("Material.Scored", Find<Renderer>("Obstacle1-0").material.name);
		Assert.Equal("Material.Scored", Find<Renderer>("Obstacle1-1").material.name);
		Assert.Equal("Material.Obstacle2-1", Find<Renderer>("Obstacle2-1").material.name);
		Assert.Equal(0.75f, Find<Renderer>("Path2").material.color.a, 3);
		Assert.True(Find<Renderer>("Path0").material.color.a <= 0);
		Assert.True(Find<Renderer>("Path1").material.color.a <= 0);
	}

	/// <summary>
	/// Staying on Path2 crashes by 15 seconds with a score of 2, which becomes the saved high
	/// score. After the crash, taps no longer move the ship and the world's z stays fixed. The loss
	/// menu appears between 2.5 and 3 seconds later, without the Pause button.
	/// </summary>
	[Fact]
	public void CrashStopsTheWorldKeepsTheBestScoreAndOffersRetry() {
		PlayerPrefs.SetInt("Highscore", 0);
		Program.Load("Scene.MainLevel");
		Program.Run("tap Path2");
		Assert.Contains("score 2, high score 2, level 0, speed 6, ship at x 2, stopped", Program.Run("wait 15"));
		Assert.Equal(2, PlayerPrefs.GetInt("Highscore"));
		Assert.Contains("ship at x 2", Program.Run("tap Path0"));
		float z = GameObject.Find("World").transform.position.z;
		Assert.DoesNotContain("LossLabel", Program.Run("wait 2.5"));
		string loss = Program.Run("wait 0.5");
		Assert.Contains("  LossLabel: You crashed!\n  Retry: Retry\n  Menu: Menu", loss);
		Assert.DoesNotContain("Pause: Pause", loss);
		Assert.Equal(z, GameObject.Find("World").transform.position.z);

		// Setting the high score to 5 before Retry shows that the restarted level reads it again.
		// A later crash with score 0 leaves it at 5, because 0 does not beat it.
		PlayerPrefs.SetInt("Highscore", 5);
		Program.Run("press Retry");
		Assert.DoesNotContain("stopped", Program.Run("wait 1"));
		Assert.True(GameObject.Find("World").transform.position.z < -5);
		Assert.Contains("score 0, high score 5, level 0, speed 6, ship at x 0, stopped", Program.Run("wait 4"));
		Assert.Equal(5, PlayerPrefs.GetInt("Highscore"));
	}

	/// <summary>
	/// With timeToChangeLevel at 3, 1.5 seconds of play shows 49%. Time spent paused does not
	/// count. The first 3.1 seconds after unpausing covers the resume countdown, and 1.6 more
	/// seconds reach level 1 at speed 8.5, with 4% progress.
	/// </summary>
	[Fact]
	public void LevelRisesAfterPlayTimeAndChangesTheTheme() {
		Program.Load("Scene.MainLevel");
		UnityEngine.Object.FindObjectsOfType<Manager_Mono>()[0].timeToChangeLevel = 3;
		Assert.Contains("ProgressLabel: 49%", Program.Run("wait 1.5"));
		Program.Run("press Pause");
		Program.Run("wait 5");
		Program.Run("press Pause");
		Assert.Contains("level 0, speed 6", Program.Run("wait 3.1"));
		string level = Program.Run("wait 1.6");
		Assert.Contains("level 1, speed 8.5", level);
		Assert.Contains("LevelLabel: 1\n  ProgressLabel: 4%", level);
		Assert.Equal(1, Sounds("Sound.LevelUp"));
		Assert.NotNull(GameObject.Find("UnderPath"));

		// Two seconds after the level rises, UnderPath and Stars1 are gone, Stars2 is fully
		// opaque, and Path0 has the new theme's colour.
		Program.Run("wait 2");
		Assert.Null(GameObject.Find("UnderPath"));
		Assert.Null(GameObject.Find("Stars1"));
		Assert.Equal(1, Find<Renderer>("Stars2").material.color.a, 3);
		Color path = Find<Renderer>("Path0").material.color;
		Assert.Equal(new[] { 1, 0.4f, 0.2f }, new[] { path.r, path.g, path.b }, new Near());
		// A one-shot colour set by hand has reached the renderer 0.1 seconds later.
		Find<ColorChanger>("Path0").SetColor_OneShot(new Color(0, 1, 0, 1));
		Program.Run("wait 0.1");
		Assert.Equal(1, Find<Renderer>("Path0").material.color.g, 3);

		Assert.Contains("level 1, speed 8.5, ship at x 0, stopped", Program.Run("wait 5"));
	}

	/// <summary>
	/// The first Pause press stops the Ship's AudioSource and freezes the world's z. The second
	/// press counts down 3, 2, 1, and play resumes within 3.1 seconds with the Resume sound.
	/// </summary>
	[Fact]
	public void PauseStopsTheWorldAndAudioThenCountsDownToResume() {
		Program.Load("Scene.MainLevel");
		Program.Run("wait 1");
		AudioSource thrusters = Find<AudioSource>("Ship");
		Assert.True(thrusters.isPlaying);
		string paused = Program.Run("press Pause");
		Assert.Contains(", paused\n", paused);
		Assert.Contains("PauseLabel: Paused!", paused);
		Assert.False(thrusters.isPlaying);
		float z = GameObject.Find("World").transform.position.z;
		Program.Run("wait 2");
		Assert.Equal(z, GameObject.Find("World").transform.position.z);

		Assert.Contains("PauseLabel: Resuming in 3", Program.Run("press Pause"));
		Assert.Contains("PauseLabel: Resuming in 2", Program.Run("wait 1"));
		Assert.Contains("PauseLabel: Resuming in 1", Program.Run("wait 1"));
		string resumed = Program.Run("wait 1.1");
		Assert.DoesNotContain("paused", resumed);
		Assert.DoesNotContain("PauseLabel", resumed);
		Assert.True(thrusters.isPlaying);
		Assert.Equal(1, Sounds("Sound.Resume"));
		Assert.True(GameObject.Find("World").transform.position.z < z);
	}

	/// <summary>
	/// A missile fired from lane x 0 disables only Obstacle1-1, so the ship passes row 1 and scores
	/// by 6 seconds. TranslatorParent.stopped is static and shows that there was no crash.
	/// </summary>
	[Fact]
	public void TapFiresAMissileThatRemovesTheFirstObstacleInTheLane() {
		Program.Load("Scene.MainLevel");
		Program.Run("tap Ship");
		Program.Run("wait 2");
		Assert.False(Find<Collider>("Obstacle1-1").enabled);
		Assert.False(Find<Renderer>("Obstacle1-1").enabled);
		Assert.True(Find<Collider>("Obstacle1-0").enabled);
		Assert.True(Find<Collider>("Obstacle2-1").enabled);
		Assert.Contains("score 1,", Program.Run("wait 4"));
		Assert.False(TranslatorParent.stopped);
	}

	/// <summary>
	/// Only InvDatabase and EquipItems are added, yet an InvEquipment is found after one
	/// Engine.Frame. ID 1 indexes items[1], which gives a level from 4 to 5. ID 7 is past the list,
	/// so it is only logged. EquipItems then removes itself.
	/// </summary>
	[Fact]
	public void EquipItemsEquipsItsListAndEquipRandomItemOneItemPerClick() {
		Program.Load("Scene.Splash");
		GameObject inventory = new GameObject("Inventory");
		InvDatabase database = inventory.AddComponent<InvDatabase>();
		database.items.Add(new InvBaseItem { minItemLevel = 2, maxItemLevel = 2 });
		database.items.Add(new InvBaseItem { minItemLevel = 4, maxItemLevel = 5 });
		inventory.AddComponent<EquipItems>().itemIDs = new[] { 1, 7 };
		Engine.Frame();
		InvEquipment equipment = inventory.GetComponent<InvEquipment>();
		InvGameItem item = Assert.Single(equipment.equipped);
		Assert.Same(database.items[1], item.baseItem);
		Assert.InRange(item.itemLevel, 4, 5);
		Assert.Contains("Can't resolve the item ID of 7", output.ToString());
		Assert.Null(inventory.GetComponent<EquipItems>());

		// Each OnClick equips one more item, and its id indexes database.items.
		inventory.AddComponent<EquipRandomItem>().equipment = equipment;
		inventory.SendMessage("OnClick");
		inventory.SendMessage("OnClick");
		Assert.Equal(3, equipment.equipped.Count);
		Assert.All(equipment.equipped.Skip(1), i => Assert.Same(database.items[i.id], i.baseItem));
	}

	/// <summary>
	/// After 0.02 seconds of play, the Minimap camera's rect and orthographic size have been set.
	/// </summary>
	[Fact]
	public void ViewportFitsTheMinimapCameraToItsMarkers() {
		Program.Load("Scene.MainLevel");
		Program.Run("wait 0.02");
		Camera minimap = Find<Camera>("Minimap");
		Assert.Equal(new[] { 0.6875f, 0.7f, 0.15f, 0.25f }, new[] { minimap.rect.x, minimap.rect.y, minimap.rect.width, minimap.rect.height }, new Near());
		Assert.Equal(0.25f, minimap.orthographicSize, 4);
	}

	/// <summary>
	/// GetHashCode returns 0 for every float, so values that are near but not equal still reach
	/// Equals, which accepts a difference below 1e-4.
	/// </summary>
	class Near : System.Collections.Generic.IEqualityComparer<float> {
		public bool Equals(float a, float b) { return Math.Abs(a - b) < 1e-4; }
		public int GetHashCode(float f) { return 0; }
	}
}
