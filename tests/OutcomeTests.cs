/*
 * Tests how a level ends, covering a win, a death, pausing, restarting and buying lives, all on
 * level_1, which has three enemies. The helpers aim by swiping with AimAt and fire by holding
 * Button4. WinLevelOne wins the level the same way each time it is called. Private game fields
 * such as bulletUsed, timeTaken and isDead are read by reflection. JCBridge.answerPaidForTests
 * decides the store's reply, and Start resets it to unpaid.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OutcomeTests : Play
{
	static void AimUpAndStand()
	{
		// Aims 100 units up and 100 forward of the camera so no shot hits. Button4 stays held
		// until the caller releases it.
		AimAt(GamePlay.@delegate.camerScriptObj.transform.position + new Vector3(0, 100, 100));
		Assert.True(Session.Hold("Button4"));
	}

	/// <summary>Blows up the drum by two of the three enemies, shoots the last, and waits for the result panel; returns when the win came.</summary>
	static float WinLevelOne()
	{
		GameObject drum = Host.Find("Drum");
		AimAt(drum.transform.position);
		// The drum must be gone within 3 s. Single then asserts that the blast left exactly one
		// enemy.
		FireUntil(() => drum == null, 3, "the drum blown up");
		Session.Wait(0.3f);
		Enemy last = All<Enemy>().Single();
		Session.Hold("Button4");
		// Re-aims every frame, 1.5 units above the last enemy, because it moves. The kill may take
		// up to 20 s.
		WaitUntil(() => { AimAt(last.transform.position + new Vector3(0, 1.5f, 0)); return last == null; }, 20, "the last enemy dead");
		WaitUntil(() => GamePlay.playerStatus == PlayerStatus.win, 1, "the win");
		// The win time is taken before the wait for the result panel, so callers can compare it
		// with the game's own timer.
		float wonAt = Time.time;
		WaitUntil(() => Monitor.gameStatus == 22, 5, "the result panel");
		Session.Release();
		return wonAt;
	}

	[Fact]
	public void WinningShowsTheResultPanelWithTheRealTimeAndAfterARestartThePreviousBestAndItsButtonsLeadOn()
	{
		Start("level_1", level: 1);
		Assert.Null(Host.Find("GameOverPanel"));
		// Subtracting 0.1 s accounts for the wait inside Start after loading.
		float began = Time.time - 0.1f;
		float elapsed = WinLevelOne() - began;
		Assert.NotNull(Host.Find("GameOverPanel"));
		int bullets = (int)Private(GamePlay.@delegate, "bulletUsed"), seconds = (int)Private(GamePlay.@delegate, "timeTaken");
		// A win 12.4 s after began gives elapsed 12.4, so timeTaken must be 11 to 13.
		Assert.InRange(seconds, (int)elapsed - 1, (int)elapsed + 1);
		// The results list kills, bullets, 0 and seconds, with blank lines between them.
		Assert.Equal("3\n\n" + bullets + "\n\n0\n\n" + seconds, Find<Text>("Results").text);
		// For example, 7 seconds appears as "Time Taken: 00:07:00".
		Assert.Equal("Time Taken: 00:" + seconds.ToString("00") + ":00", Find<Text>("TimeTaken").text);
		Assert.Equal(3, GamePlay.totalEnemiesKilled);
		Session.Wait(2);
		Assert.Equal("LEVEL FINISHED", Find<Text>("ResultHeading").text);
		Assert.Equal("Enemies Killed : 3/3", Find<GameOver>("GameOver").descriptionLabel.text);
		// Pause then Restart reloads the level, and the second win must report the first run's
		// seconds as the previous best.
		Click("Pause");
		Click("Restart");
		Session.Wait(0.1f);
		Assert.Null(Host.Find("GameOverPanel"));
		WinLevelOne();
		Assert.EndsWith("\nPrevious Best Time: 00:" + seconds.ToString("00") + ":00", Find<Text>("Results").text);
		Click("NextLevel");
		WaitUntil(() => Application.loadedLevelName == "level_2", 1, "level 2");
		// Button8 and Button9 on the result panel each load their scene and leave the next level,
		// 2, saved.
		foreach (var (button, scene) in new[] { ("Button8", "PlayerSelection"), ("Button9", "FirstScene") })
		{
			Start("level_1", level: 1);
			WinLevelOne();
			Click(button);
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.Equal(2, PlayerPrefs.GetInt("selectedLevel"));
		}
	}

	[Fact]
	public void AtZeroHealthTheRagdollAndDeadPanelShowAndTotalsAddUpThenALifeRevives()
	{
		Start("level_1", level: 1, lives: 1);
		GamePlay gp = GamePlay.@delegate;
		// Kills the enemy holding the first cover point, so exactly one kill is counted.
		Enemy front = All<Enemy>().First(e => e.enmTargetPoint == EnemyManager.@delegate.enmCoverPtArray[0]);
		FireUntil(() => front == null, 10, "one kill");
		// Aiming away while holding Button4 lets the enemies wear health down, which is allowed to
		// take up to 300 s.
		AimUpAndStand();
		WaitUntil(() => (int)Private(gp, "isDead") == 1, 300, "death");
		Assert.True(Health <= 0);
		Assert.Equal(PlayerStatus.deActived, GamePlay.playerStatus);
		GameObject ragdoll = Host.Find("PlayerRagdoll1(Clone)");
		// On death, a ragdoll replaces the player and the camera follows the ragdoll's first
		// child.
		Assert.Equal(ragdoll.transform.GetChild(0), gp.SmoothLookAtScript.target);
		WaitUntil(() => Monitor.gameStatus == 24, 2, "the dead panel");
		Assert.True(gp.gui_DeadAlert.enabled);
		Session.Wait(1);
		Session.Release();
		// The ragdoll is destroyed by the time the dead panel has been up a second, and the kill
		// and bullet totals carry over.
		Assert.True(ragdoll == null);
		Assert.Equal(1, GamePlay.totalEnemiesKilled);
		Assert.Equal((int)Private(gp, "bulletUsed"), GamePlay.totalBulletsUsed);
		// ReduceLives spends the only life, taking it from 1 to 0, refills health to 100 and
		// reactivates the player within 1.1 s.
		gp.StartCoroutine(gp.ReduceLives());
		Assert.Equal(0, PlayerPrefs.GetInt("remainingLives"));
		Assert.Equal(100, Health);
		Session.Wait(1.1f);
		Assert.Equal(PlayerStatus.actived, GamePlay.playerStatus);
	}

	[Fact]
	public void PauseResumeAndRestartWorkFromTheGameButtonsAndTheMenuButtons()
	{
		Start("level_1", level: 1);
		GamePlay first = GamePlay.@delegate;
		Click("Pause");
		Assert.Equal(PlayerStatus.paused, GamePlay.playerStatus);
		Session.Wait(0.7f);
		// Time is frozen only after the 0.7 s wait, not at the click.
		Assert.Equal(0, Time.timeScale);
		Click("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(PlayerStatus.actived, GamePlay.playerStatus);
		Assert.Null(Host.Find("PauseAlert"));
		Click("Pause");
		Click("Restart");
		Session.Wait(0.1f);
		// Restart destroys the old GamePlay and creates a new one.
		Assert.True(first == null);
		Assert.NotNull(GamePlay.@delegate);
		Click("Button5");
		Assert.Equal(10, Monitor.gameStatus);
		// Button5 slows time to 0.001 rather than stopping it. Button6 restores status 1 and full
		// speed.
		Assert.Equal(0.001f, Time.timeScale);
		Session.Wait(0.1f);
		Assert.NotNull(Host.Find("PausePanel"));
		Click("Button6");
		Session.Wait(0.1f);
		Assert.Equal(1, Monitor.gameStatus);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Host.Find("PausePanel"));
	}

	[Fact]
	public void CreditSpendsLivesAndRestartsWithTooFewItOffersAPackThatTheStoreAnswersUnpaid()
	{
		Start("level_1", level: 1, lives: 1);
		GamePlay first = GamePlay.@delegate;
		Die();
		Session.Wait(1.3f);
		Assert.Equal("GAME OVER", Find<Text>("ResultHeading").text);
		// Button102 spends the single life and restarts the level, leaving 0 lives.
		Click("Button102");
		Session.Wait(0.1f);
		Assert.True(first == null);
		Assert.Equal(0, PlayerPrefs.GetInt("remainingLives"));
		Die();
		// With 0 lives the same button offers a pack of 5 lives instead of restarting.
		Click("Button102");
		Session.Wait(0.1f);
		Assert.NotNull(Host.Find("AlertPanel2"));
		Assert.Equal("Not Enough Lifes!", Find<Text>("AlertHeading").text);
		Assert.Equal("Buy 5 lifes for $0.99?", Find<Text>("AlertDescription").text);
		// An unpaid answer clears the alert and the request and leaves the lives at 0.
		Click("Button100");
		Assert.Equal(0, Monitor.alertStatus);
		Assert.Equal(0, JCBridge.inAppRequest);
		Assert.Equal(0, PlayerPrefs.GetInt("remainingLives"));
		// A paid answer adds 5 lives, sets the keys to match and shows the success alert.
		JCBridge.answerPaidForTests = true;
		Click("Button102");
		Click("Button100");
		Assert.Equal(5, PlayerPrefs.GetInt("remainingLives"));
		Assert.Equal(5, Monitor.availableKeys);
		Assert.Equal("Purchase Successful!", Monitor.responseHeading);
		Assert.Equal(4, Monitor.alertStatus);
	}
}
