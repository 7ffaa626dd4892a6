/*
 * Tests for the front menu, help screen, character selection and level map. Each test calls
 * Play.Start, which clears PlayerPrefs, saves only the level and lives it is given and resets the
 * game's statics. The test then drives the scene with Session clicks, holds and waits, and checks
 * the loaded scene name, PlayerPrefs and statics. The assembly disables parallel tests because
 * every test shares Unity's global state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void PlayOpensTheMapAtLevelOneOrFirstAsksWhenThereIsProgress()
	{
		Start("FirstScene");
		// With no saved level, Button1 loads the map at once and sets selectedLevel to 1.
		Click("Button1");
		Assert.Equal("AreaScene", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("selectedLevel"));

		// A saved level of 3 counts as progress, so Button1 now stays in FirstScene and raises
		// AlertPanel6 instead.
		Start("FirstScene", level: 3);
		Click("Button1");
		Session.Wait(0.1f);
		Assert.Equal("FirstScene", Application.loadedLevelName);
		Assert.NotNull(Host.Find("AlertPanel6"));
		Assert.Equal("You will lose current game progress.", Find<Text>("AlertDescription").text);
		// Button101 only closes the alert. Button104, clicked after reopening it, loads the map
		// and resets selectedLevel from 3 to 1.
		Click("Button101");
		Session.Wait(0.1f);
		Assert.Null(Host.Find("AlertPanel6"));
		Click("Button1");
		Session.Wait(0.1f);
		Click("Button104");
		Assert.Equal("AreaScene", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("selectedLevel"));
	}

	[Fact]
	public void HelpOpensItsSceneAndHomeReturns()
	{
		Start("FirstScene");
		Click("Button2");
		Assert.Equal("HelpScene", Application.loadedLevelName);
		Session.Wait(0.1f);
		Click("Button3");
		Assert.Equal("FirstScene", Application.loadedLevelName);
	}

	[Fact]
	public void TheChosenCharacterStaysInRangeAndStartsTheLevel()
	{
		Start("PlayerSelection", level: 1);
		// Button202 at 1 leaves the number at 1, and four Button201 clicks from 1 stop at 4, so
		// the choice stays within 1 to 4.
		Click("Button202");
		Assert.Equal(1, PlayerSelection.playerNumber);
		for (int i = 0; i < 4; i++) Click("Button201");
		Assert.Equal(4, PlayerSelection.playerNumber);
		Click("Button202");
		Assert.Equal(3, PlayerSelection.playerNumber);
		// Exactly one "PlayerN" model is live, and it matches the chosen number.
		Assert.Equal(new[] { "Player3" }, Host.Live().Where(g => g.name.StartsWith("Player") && g.name.Length == 7).Select(g => g.name));
		PlayerPrefs.SetInt("firstTime", 1);
		Click("Button204");
		// The level load may take up to 10 s of game time, after which chosen number 3 must appear
		// as Character3.
		WaitUntil(() => Application.loadedLevelName == "level_1", 10, "level 1");
		Session.Wait(0.1f);
		Assert.Equal("Character3", GamePlay.player.name);
	}

	[Fact]
	public void DraggingTurnsTheCharacterWhichCoastsToAStopAndSpinsAgain()
	{
		Start("PlayerSelection");
		Transform models = Host.Find("Models").transform;
		float before = models.localEulerAngles.y;
		Session.Wait(1);
		// Mathf.Repeat wraps the turn into 0 to 360, so a spin from 355 to 5 counts as 10 degrees.
		// Idle spin is about 10 degrees a second.
		Assert.InRange(Mathf.Repeat(models.localEulerAngles.y - before, 360), 9, 11);
		Session.Hold("Models");
		// A 50 px drag to the left flings the models, turning them at least 100 degrees in the
		// next second. After 17 s more they are back to the idle rate.
		Input.mousePosition += new Vector3(-50, 0, 0);
		Session.Release();
		before = models.localEulerAngles.y;
		Session.Wait(1);
		Assert.InRange(Mathf.Repeat(models.localEulerAngles.y - before, 360), 100, 360);
		Session.Wait(17);
		before = models.localEulerAngles.y;
		Session.Wait(1);
		Assert.InRange(Mathf.Repeat(models.localEulerAngles.y - before, 360), 9, 11);
	}
}

public class MapTests : Play
{
	[Fact]
	public void TheMapMarksClearedLevelsMovesTheMarkerAndLoadsTheLevel()
	{
		// The first load counts as a first visit, which sets firstTime to 1. The map is reloaded
		// with that flag set so the second load takes the regular path.
		Start("AreaScene", level: 3);
		PlayerPrefs.SetInt("firstTime", 1);
		Host.Load("AreaScene");
		Session.Wait(0.1f);
		LevelsMap map = Find<LevelsMap>("LevelMap");
		Texture cleared = map.completedTexture;
		// Only levels below the saved level 3 show the completed texture.
		Assert.Equal(new[] { true, true, false }, map.levels.Take(3).Select(l => l.GetComponent<UnityEngine.UI.RawImage>().texture == cleared));
		Session.Wait(2.1f);
		// After 2.1 s the marker sits on the third level, which then loads within 4 s.
		Assert.Equal(map.levels[2].position, map.target.position);
		WaitUntil(() => Application.loadedLevelName == "level_3", 4, "level 3");
	}

	[Fact]
	public void TheFirstVisitSlidesTheMapInAndAlsoEndsInTheLevel()
	{
		Start("AreaScene");
		Transform map = Host.Find("LevelMap").transform;
		// On a first visit the map starts 1.5 screen widths to the left and slides to 1.5 widths
		// right within 4.8 s.
		Assert.Equal(-1.5f * Screen.width, map.localPosition.x);
		Assert.Equal(1, PlayerPrefs.GetInt("firstTime"));
		Session.Wait(4.8f);
		Assert.Equal(1.5f * Screen.width, map.localPosition.x);
		WaitUntil(() => Application.loadedLevelName == "level_1", 4, "level 1");
	}

	[Fact]
	public void PastTheLastLevelTheMissionsCompleteAlertLeadsBackToLevelOne()
	{
		// Any level past MAX_LEVEL raises AlertPanel4. Its Button103 returns to the menu with
		// selectedLevel reset to 1.
		Start("AreaScene", level: Monitor.MAX_LEVEL + 1);
		Session.Wait(0.1f);
		Assert.Equal("Missions Complete!!", Monitor.responseHeading);
		Assert.NotNull(Host.Find("AlertPanel4"));
		Click("Button103");
		Assert.Equal("FirstScene", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("selectedLevel"));
	}
}
