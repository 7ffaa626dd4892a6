using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene the way the example does, on a fresh game, and plays it with the example's input.</summary>
public abstract class Play : IDisposable
{
	static Play()
	{
		Scenes.RegisterAll();
		Host.Log = line => { };
	}

	/// <summary>A fresh start: nothing saved but the level and lives given, the game's statics as at launch, Random seeded.</summary>
	protected static void Start(string scene, int level = 0, int lives = 0)
	{
		PlayerPrefs.DeleteAll();
		if (level > 0) PlayerPrefs.SetInt("selectedLevel", level);
		if (lives > 0) PlayerPrefs.SetInt("remainingLives", lives);
		UnityEngine.Random.seed = 7;
		Time.timeScale = 1;
		Monitor.requiredKeys = 1;
		Monitor.alertStatus = 0;
		Monitor.backCam = false;
		Monitor.prevTimeTaken = 0;
		GamePlay.oneTimeFlag = 0;
		JCBridge.answerPaidForTests = false;
		Host.Errors.Clear();
		Host.Load(scene);
		Session.Wait(0.1f);
	}

	public void Dispose()
	{
		Assert.Empty(Host.Errors);
	}

	protected static void Click(string name)
	{
		Assert.True(Session.Click(name), "no active " + name);
	}

	protected static T Find<T>(string name) where T : Component
	{
		return Host.Find(name).GetComponent<T>();
	}

	protected static T[] All<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	protected static object Private(object target, string field)
	{
		return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	/// <summary>Runs frames until the condition holds, failing after the given seconds of game time.</summary>
	protected static void WaitUntil(Func<bool> condition, float seconds, string what = "condition")
	{
		for (float t = 0; !condition(); t += Session.FrameTime)
		{
			Assert.True(t < seconds, what + " not met within " + seconds + " s");
			Session.Wait(Session.FrameTime);
		}
	}

	protected static float Health { get { return GamePlay.@delegate.healthFraction * GamePlay.@delegate.fullHealth; } }

	/// <summary>Swipes until the crosshair ray points at the target.</summary>
	protected static void AimAt(Vector3 target)
	{
		ShooterGameCamera view = GamePlay.@delegate.camerScriptObj;
		for (int i = 0; i < 3; i++)
		{
			Vector3 d = target - view.transform.position;
			float yaw = MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, pitch = MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
			Session.Swipe((yaw - view.angleH) * 1.5f, (pitch - view.angleV) * 1.5f);
		}
	}

	/// <summary>A lethal hit, then the frames until the dead panel with its buttons is up.</summary>
	protected static void Die()
	{
		GamePlay.@delegate.ReduceHealth(GamePlay.@delegate.fullHealth);
		WaitUntil(() => Monitor.gameStatus == 24, 3, "the dead panel");
	}

	/// <summary>Holds the fire button (4) until the condition holds, then lets go.</summary>
	protected static void FireUntil(Func<bool> condition, float seconds, string what)
	{
		Assert.True(Session.Hold("Button4"));
		WaitUntil(condition, seconds, what);
		Session.Release();
	}
}
