/*
 * Plays levels 5, 8 and 10 through the Play base and checks enemy kinds beyond the ground
 * soldiers. These are a ground bot that closes in, blinks its alert image on contact and blows up
 * for 15 health, or dies and counts as a kill when shot, flying bots that hold a cover point and
 * go back to a parked pool when shot down, and the level-5 bomber warning that freezes play until
 * Right is clicked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyKindTests : Play
{
	[Fact]
	public void ABotChasesBlinksOnContactAndBlowsUpCostingHealthButAShotBotDies()
	{
		Start("level_8", level: 8);
		WaitUntil(() => All<Bots>().Length > 0, 20, "a bot");
		Bots bot = All<Bots>()[0];
		float start = Vector3.Distance(bot.transform.position, GamePlay.player.position);
		// destroyFlag 1 marks contact, and the bot must have started more than 5 units away, so
		// the wait proves it closed in; its navigation agent is off by then.
		WaitUntil(() => bot.destroyFlag == 1, 30, "contact");
		Assert.True(start > 5);
		Assert.False(bot.agent.enabled);
		GUITexture alert = bot.botAlertImage.GetComponent<GUITexture>();
		// Sampling the alert every 0.1 s for 1.2 s must catch it both shown and hidden, which a
		// steady image would fail.
		bool[] blinks = Enumerable.Range(0, 12).Select(i => { Session.Wait(0.1f); return alert.enabled; }).ToArray();
		Assert.Contains(true, blinks);
		Assert.Contains(false, blinks);
		float before = Health;
		WaitUntil(() => bot == null, 1, "the blast");
		Session.Wait(0.1f);
		Assert.Equal(before - 15, Health);
		WaitUntil(() => All<Bots>().Length > 0, 30, "another bot");
		bot = All<Bots>()[0];
		Session.Hold("Button4");
		WaitUntil(() => { AimAt(bot.transform.position + new Vector3(0, 0.5f, 0)); return bot == null; }, 10, "the shot bot dead");
		Session.Release();
		// Only the shot bot counts, because the first one blew itself up, so the count is 1, not
		// 2.
		Assert.Equal(1, EnemyManager.totalBotsKilled);
	}

	[Fact]
	public void AFlyingBotComesFromThePoolFiresDiesWhenShotAndReturnsToThePool()
	{
		Start("level_10", level: 10);
		WaitUntil(() => All<FlyingBots>().Any(b => b.status == 1), 30, "a flying bot in cover");
		FlyingBots bot = All<FlyingBots>().First(b => b.status == 1);
		Assert.Equal("flyingBot_1", bot.tag);
		Assert.Equal("full", bot.target.tag);
		WaitUntil(() => Host.Find("FlyingBotBullet(Clone)") != null, 15, "its fire");
		AimAt(bot.transform.position);
		FireUntil(() => bot.tag == "flyingBot_0", 5, "the bot shot down");
		// A shot-down flying bot is parked at x = -500 and its cover point's tag goes from full to
		// empty; 3.1 s later its health is back to 3 for reuse.
		Assert.Equal(-500, bot.transform.position.x);
		Assert.Equal("empty", bot.target.tag);
		Session.Wait(3.1f);
		Assert.Equal(3, bot.enmHealth);
	}

	[Fact]
	public void AFlyingBotShotDownOnItsWayStaysParkedAndQuiet()
	{
		Start("level_10", level: 10);
		WaitUntil(() => All<FlyingBots>().Any(b => b.status == 2), 30, "a flying bot on its way");
		FlyingBots bot = All<FlyingBots>().First(b => b.status == 2);
		bot.ReduceHealth(bot.enmHealth);
		Session.Wait(6);
		// Killed while still on its way, the bot ends at status -1 and is still parked 6 s later.
		Assert.Equal(-1, bot.status);
		Assert.Equal(-500, bot.transform.position.x);
	}

	[Fact]
	public void OnLevelFiveTheFirstBombersWarningStopsPlayUntilTheRightButton()
	{
		Start("level_5", level: 5);
		Assert.False(Host.Find("Right") != null);
		// oneTimeFlag 2 marks the warning; 3 s on, the player is still at noStatus with
		// AlertPanel8 shown and the fire button off.
		WaitUntil(() => GamePlay.oneTimeFlag == 2, 20, "the warning");
		Session.Wait(3);
		Assert.Equal(PlayerStatus.noStatus, GamePlay.playerStatus);
		Assert.NotNull(Host.Find("AlertPanel8"));
		Assert.False(Find<GUITexture>("FireButton").enabled);
		Click("Right");
		Session.Wait(0.1f);
		Assert.Equal(3, GamePlay.oneTimeFlag);
		Assert.Null(Host.Find("AlertPanel8"));
		Assert.True(Find<GUITexture>("FireButton").enabled);
		Assert.Equal(PlayerStatus.plrRunning, GamePlay.playerStatus);
		Vector3 bomb = Host.Find("Bomb(Clone)").transform.position;
		Session.Wait(0.3f);
		Assert.NotEqual(bomb, Host.Find("Bomb(Clone)").transform.position);
	}
}
