/*
 * Plays levels 1, 2 and 6 through the Play base and checks combat from the player's side: firing
 * from cover, head shots, an exploding drum and breakable cover, running between covers, enemies
 * filling free cover points and hurting only a standing player, and the sniper's laser with its
 * bomb. At picks enemies by the cover point they are bound for.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : Play
{
	/// <summary>
	/// First throws when no enemy is bound for that cover point, so a test fails here rather than
	/// on a null enemy.
	/// </summary>
	static Enemy At(Transform coverPoint)
	{
		return All<Enemy>().First(e => e.enmTargetPoint == coverPoint);
	}

	[Fact]
	public void HoldingFireStandsAndShootsTheEnemyInFrontDeadAndASwipeTurnsTheCameraWithinItsLimits()
	{
		Start("level_1", level: 1);
		Assert.True(Find<GUITexture>("FireButton").enabled);
		// A touch that starts on the fire button and lifts off it, then no touch at all, stops firing.
		foreach (Touch[] touches in new[] { new[] { new Touch { position = new Vector2(850, 100), phase = TouchPhase.Began } },
			new[] { new Touch { position = new Vector2(700, 100), phase = TouchPhase.Ended } }, new Touch[0] })
		{
			Input.SetTouches(touches);
			Session.Wait(Session.FrameTime);
		}
		Assert.Equal(0, FireBullets.isFired);
		Enemy front = At(EnemyManager.@delegate.enmCoverPtArray[0]);
		Assert.True(Session.Hold("Button4"));
		Session.Wait(0.1f);
		Assert.True(((Animator)GamePlay.@delegate.GetComponent(typeof(Animator))).GetBool("StandForFire"));
		Assert.True(GamePlay.@delegate.GetComponent<Collider>().enabled);
		WaitUntil(() => front.enmHealth < 5, 8, "a hit");
		// A first hit must leave the enemy alive with no kill counted.
		Assert.Equal(0, EnemyManager.enemiesKilled);
		WaitUntil(() => front == null, 8, "the enemy dead");
		Session.Release();
		Assert.Equal(1, EnemyManager.enemiesKilled);
		Assert.Equal("1/3", Monitor.enemiesLabel);
		ShooterGameCamera view = GamePlay.@delegate.camerScriptObj;
		Session.Swipe(30, 9);
		// On the left cover the horizontal angle is held to -20..35 and the vertical has a floor
		// of -20, so after this swipe lands near 20 and 6, the next two swipes pin each angle to
		// its limit.
		Assert.Equal(20, view.angleH, 1);
		Assert.Equal(6, view.angleV, 1);
		Session.Swipe(300, 0);
		Assert.Equal(35, view.angleH);
		Session.Swipe(-900, -900);
		Assert.Equal(-20, view.angleH);
		Assert.Equal(-20, view.angleV);
	}

	[Fact]
	public void OneHitOnTheHeadKillsAndCountsAHeadShot()
	{
		Start("level_1", level: 1);
		Enemy front = At(EnemyManager.@delegate.enmCoverPtArray[0]);
		AimAt(front.transform.position + new Vector3(0, 2.3f, 0));
		FireUntil(() => front.enmHealth <= 0, 3, "the head shot");
		// Aiming 2.3 units above the enemy's origin hits its head, and one bullet used proves a
		// single hit killed it.
		Assert.Equal(1, (int)Private(GamePlay.@delegate, "headShot"));
		Assert.Equal(1, (int)Private(GamePlay.@delegate, "bulletUsed"));
		Assert.Equal(1, EnemyManager.enemiesKilled);
	}

	[Fact]
	public void AShotDrumKillsTheEnemiesBesideItAndCoverBreaksAfterItsHealth()
	{
		Start("level_1", level: 1);
		Enemy near = At(EnemyManager.@delegate.enmCoverPtArray[1]);
		Enemy far = At(EnemyManager.@delegate.enmCoverPtArray[2]);
		GameObject drum = Host.Find("Drum");
		AimAt(drum.transform.position);
		FireUntil(() => drum == null, 3, "the drum blown up");
		Session.Wait(0.3f);
		// The blast kills the enemy at cover 1 but not the one at cover 2, and two kills are
		// counted in all.
		Assert.True(near == null);
		Assert.False(far == null);
		Assert.Equal(2, EnemyManager.enemiesKilled);
		GameObject crate = Host.Find("Crate");
		AimAt(crate.transform.position);
		Session.Hold("Button4");
		// Held fire wears the crate down to health 1 without breaking it; the next second of fire
		// must break it.
		WaitUntil(() => crate.GetComponent<EnemyCoverPointHealth>().health == 1, 3, "four hits");
		Assert.False(crate == null);
		WaitUntil(() => crate == null, 1, "the crate broken");
		Session.Release();
	}

	[Fact]
	public void TheRightButtonRunsToTheRightCoverWithTheCameraLimitsSwappedAndLeftBringsItBack()
	{
		Start("level_1", level: 1);
		ShooterGameCamera view = GamePlay.@delegate.camerScriptObj;
		Click("Right");
		Assert.Equal(PlayerStatus.plrRunning, GamePlay.playerStatus);
		WaitUntil(() => GamePlay.playerStatus == PlayerStatus.actived, 4, "active at the right cover");
		Assert.Equal(6, GamePlay.@delegate.transform.position.x, 1);
		// At the right cover the camera's horizontal limits mirror to -35..20, and back on the
		// left they return to -20..35.
		Assert.Equal(-35, view.minHorizotalAngle);
		Assert.Equal(20, view.maxHorizotalAngle);
		Assert.True(GamePlay.@delegate.leftBtn.enabled);
		Session.Wait(0.5f);
		Click("Left");
		WaitUntil(() => GamePlay.playerStatus == PlayerStatus.actived, 4, "active at the left cover");
		Assert.Equal(0, GamePlay.@delegate.transform.position.x, 1);
		Assert.Equal(-20, view.minHorizotalAngle);
		Assert.Equal(35, view.maxHorizotalAngle);
	}

	[Fact]
	public void EnemiesSpawnIntoFreeCoverStandAndFireAndHurtOnlyAStandingPlayer()
	{
		Start("level_2", level: 2);
		WaitUntil(() => Enemy.availableEnemy >= 2, 10, "two enemies spawned");
		Enemy[] ground = All<Enemy>().Where(e => e.enmType == 1).ToArray();
		Assert.All(ground, e => Assert.Equal("full", e.enmTargetPoint.tag));
		Assert.Equal(ground.Length, ground.Select(e => e.enmTargetPoint).Distinct().Count());
		WaitUntil(() => Host.Find("EnemyBullet(Clone)") != null, 20, "enemy fire");
		// Ten seconds of enemy fire must leave a player who is not firing at full health; aiming
		// high, firing then keeps the player standing until hit.
		Session.Wait(10);
		Assert.Equal(100, Health);
		AimAt(GamePlay.@delegate.camerScriptObj.transform.position + new Vector3(0, 100, 100));
		FireUntil(() => Health < 100, 30, "a hit on the standing player");
	}

	[Fact]
	public void TheSnipersLaserComesOnAndABombLandsWhereThePlayerStood()
	{
		Start("level_6", level: 6);
		WaitUntil(() => Host.Find("Laser") != null, 20, "the sniper's laser");
		Vector3 stood = GamePlay.player.position;
		WaitUntil(() => Host.Find("BombBlast(Clone)") != null, 60, "a bomb's blast");
		// The blast must land, to one decimal, where the player stood in x and z when the laser
		// appeared.
		Assert.Equal(stood.x, Host.Find("BombBlast(Clone)").transform.position.x, 1);
		Assert.Equal(stood.z, Host.Find("BombBlast(Clone)").transform.position.z, 1);
		Session.Wait(0.1f);
		Assert.Equal(85, Health);
	}
}
