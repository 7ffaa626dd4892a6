/*
 * Checks game rules directly: enemy spawning and cover, health by level, time formatting, the win
 * count and pack pricing. Most tests set statics or call game methods themselves, then check state
 * after a short wait.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests : Play
{
	[Fact]
	public void SpawningKeepsOneGroundCoverPointFreeAndNeverGivesOnePointTwice()
	{
		Start("level_4", level: 4);
		EnemyManager manager = EnemyManager.@delegate;
		bool sawFull = false;
		// Samples the spawn state every 0.5 s, for 40 s in all.
		for (int i = 0; i < 80; i++)
		{
			Session.Wait(0.5f);
			// Ground enemies never take every ground cover point, so one point always stays free,
			// while top points may all fill.
			Assert.InRange(Enemy.availableEnemy, 0, manager.enmCoverPtArray.Length - 1);
			Assert.InRange(Enemy.topAvailableEnemy, 0, manager.topEnmCoverPtArray.Length);
			Transform[] held = All<Enemy>().Where(e => e.enmType == 1).Select(e => e.enmTargetPoint).ToArray();
			// No two ground enemies, those with type 1, share a target point.
			Assert.Equal(held.Length, held.Distinct().Count());
			// The count of points tagged "full" must equal availableEnemy at every sample.
			Assert.Equal(Enemy.availableEnemy, manager.enmCoverPtArray.Count(p => p.tag == "full"));
			// Requiring the limit to be reached at least once proves the one-free-point rule was
			// actually tested.
			sawFull |= Enemy.availableEnemy == manager.enmCoverPtArray.Length - 1;
		}
		Assert.True(sawFull);
		Assert.InRange((int)Private(manager, "countSpawnEnemies"), 0, manager.totalEnm);
	}

	[Fact]
	public void AnEnemyOrAFlyingBotThatFindsEveryCoverPointFullStaysAndFightsOn()
	{
		Start("level_1", level: 1);
		Enemy enemy = All<Enemy>()[0];
		Transform held = enemy.enmTargetPoint;
		// With every point marked full, a forced move must keep the enemy active on its old point.
		foreach (Transform point in EnemyManager.@delegate.enmCoverPtArray) point.tag = "full";
		enemy.StartCoroutine(enemy.ChangePosition());
		Session.Wait(2.1f);
		Assert.Equal(EnemyStatus.actived, enemy.enemyStatus);
		Assert.Equal(held, enemy.enmTargetPoint);
		Start("level_10", level: 10);
		WaitUntil(() => All<FlyingBots>().Any(b => b.status == 1), 30, "a flying bot in cover");
		FlyingBots bot = All<FlyingBots>().First(b => b.status == 1);
		Transform[] free = EnemyManager.@delegate.flyingBotsCoverPointArray.Where(p => p.tag == "empty").ToArray();
		// The free points are filled only for the forced move and are tagged "empty" again
		// afterwards.
		foreach (Transform point in free) point.tag = "full";
		bot.ChangePosition();
		Session.Wait(0.1f);
		Assert.Equal(1, bot.status);
		foreach (Transform point in free) point.tag = "empty";
	}

	[Fact]
	public void FullHealthGrowsByLevelBandAndDamageCountsOnlyWhileActiveWithAWarningBelowAFifth()
	{
		// Full health jumps across level band edges: 100 at level 10 becomes 120 at 11, and 200 at
		// 35 becomes 220 at 36.
		foreach (var (level, full) in new[] { (10, 100), (11, 120), (35, 200), (36, 220) })
		{
			Start("level_" + level, level: level);
			Assert.Equal(full, GamePlay.@delegate.fullHealth);
		}
		Start("level_1", level: 1);
		GamePlay gp = GamePlay.@delegate;
		gp.ReduceHealth(10);
		Session.Wait(1);
		Assert.Equal(90, Health);
		Assert.False(gp.gui_healthAlert.enabled);
		Click("Pause");
		// Damage taken while paused is ignored.
		gp.ReduceHealth(10);
		Assert.Equal(90, Health);
		Click("Resume");
		// Taking 71 from 90 leaves 19, below a fifth of 100, so over 0.8 s the warning must be
		// seen both on and off.
		gp.ReduceHealth(71);
		Assert.Equal(19, Health);
		bool[] blinks = Enumerable.Range(0, 8).Select(i => { Session.Wait(0.1f); return gp.gui_healthAlert.enabled; }).ToArray();
		Assert.Contains(true, blinks);
		Assert.Contains(false, blinks);
	}

	[Fact]
	public void TheResultPanelWritesHundredthsAsMinutesSecondsAndHundredthsPaddedToTwoDigits()
	{
		Start("level_1", level: 1);
		// Times are in hundredths of a second. 905 shows as 00:09:05, and 12345 (2 min, 3 s, 45)
		// shows as 02:03:45. Setting status 21 draws the panel.
		Monitor.timeTaken = 905;
		Monitor.prevTimeTaken = 12345;
		Monitor.finalLabel = "results";
		Monitor.gameStatus = 21;
		Session.Wait(0.1f);
		Assert.Equal("Time Taken: 00:09:05", Find<Text>("TimeTaken").text);
		Assert.Equal("results\nPrevious Best Time: 02:03:45", Find<Text>("Results").text);
	}

	[Fact]
	public void TheLevelEndsOnlyWhenTheEnemiesKilledReachTheTotalBotsAside()
	{
		Start("level_1", level: 1);
		EnemyManager manager = EnemyManager.@delegate;
		manager.CountEnemiesKilled(1);
		manager.CountEnemiesKilled(1);
		// Kills of type 2 are not counted toward the total, so this leaves the tally at 2 of 3.
		// Only the third type-1 kill wins the level.
		manager.CountEnemiesKilled(2);
		Session.Wait(0.2f);
		Assert.Equal(PlayerStatus.actived, GamePlay.playerStatus);
		Assert.Equal("Enemies Killed : 2/3", manager.txt_Info.text);
		manager.CountEnemiesKilled(1);
		Session.Wait(0.1f);
		Assert.Equal(PlayerStatus.win, GamePlay.playerStatus);
	}

	[Fact]
	public void TheOfferedPackGrowsWithTheLivesMissing()
	{
		Start("level_1", level: 1, lives: 2);
		// When 20 lives are required, the offer rises from 5 lives for $0.99 to 30 for $3.99.
		// Showing the offer leaves the saved lives unchanged.
		Monitor.requiredKeys = 20;
		Die();
		Click("Button102");
		Assert.Equal("Buy 30 lifes for $3.99?", Monitor.responseDescription);
		Assert.Equal(2, PlayerPrefs.GetInt("remainingLives"));
	}
}
