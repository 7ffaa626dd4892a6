// The start: plays the Unity host's part for the game's scripts. It builds each scene in code
// (Scenes), runs frames of 1/30 s and feeds the input typed on standard input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Session
{
	public const float FrameTime = 1f / 30;

	public static void Wait(float seconds)
	{
		// Rounds the wait to whole frames of 1/30 s, with at least one frame. For example, 0.5 s
		// gives 15 frames, and 0.01 s rounds to 0 but still runs 1 frame. Negative or zero waits
		// also run 1 frame.
		int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
		for (int i = 0; i < frames; i++) Host.Frame(FrameTime);
	}

	/// <summary>Mouse down on the named object; false when no active object has that name.</summary>
	public static bool Hold(string name)
	{
		GameObject target = Host.Find(name);
		if (target == null) return false;
		// The press gets a frame of its own, so the target's mouse handlers see it before any
		// release arrives.
		Input.MouseDown(target);
		Host.Frame(FrameTime);
		return true;
	}

	public static void Release()
	{
		// No object is named here, so the NAME word of the "release" command plays no part.
		Input.MouseUp();
		Host.Frame(FrameTime);
	}

	public static bool Click(string name)
	{
		// A click costs two frames, one for the press and one for the release. An unknown name
		// runs no frame at all.
		if (!Hold(name)) return false;
		Release();
		return true;
	}

	public static void Key(string name, bool down)
	{
		// The button state is set first, then a frame runs so scripts that poll it during that
		// frame see the change.
		Input.SetButton(name, down);
		Host.Frame(FrameTime);
	}

	/// <summary>A touch moved by (dx, dy) away from the fire button; the mouse moves with it.</summary>
	public static void Swipe(float dx, float dy)
	{
		// The mouse offset adds up over successive swipes and is never reset.
		Input.mousePosition += new Vector3(dx, dy, 0);
		// The touch sits at the fixed point (100, 100) and reports the swipe only through
		// deltaPosition.
		Input.SetTouches(new Touch { position = new Vector2(100, 100), deltaPosition = new Vector2(dx, dy), phase = TouchPhase.Moved });
		Host.Frame(FrameTime);
		// The touch lasts exactly one frame: it is cleared and a second frame runs, so the move is
		// not read twice.
		Input.SetTouches();
		Host.Frame(FrameTime);
	}

	/// <summary>
	/// A GUITexture counts as shown only when its x and y are both strictly inside -1 to 1. For
	/// example, the area scene's doors at y 1 and -1 and a level's DeadAlert at y 1 are left out.
	/// </summary>
	static bool OnScreen(Vector3 p) { return Math.Abs(p.x) < 1 && Math.Abs(p.y) < 1; }

	/// <summary>
	/// Only newlines are escaped, so each text stays on one output line. Inner quotes are left as
	/// they are.
	/// </summary>
	static string Quote(string s) { return "\"" + s.Replace("\n", "\\n") + "\""; }

	/// <summary>One screen's worth of state as text.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		// Time is printed with one decimal using the invariant culture, so the output does not
		// change with the machine's locale.
		sb.AppendLine("scene: " + Application.loadedLevelName + "  time: " + Time.time.ToString("F1", CultureInfo.InvariantCulture) + "s");
		// The player line is written only while a GamePlay instance exists. Health is the fraction
		// times full health, rounded; for example 0.5 of 100 prints "50/100".
		GamePlay gp = GamePlay.@delegate;
		if (gp != null)
			sb.AppendLine("player: " + GamePlay.playerStatus + "  health: " + Math.Round(gp.healthFraction * gp.fullHealth) + "/" + gp.fullHealth
				+ "  kills: " + Monitor.enemiesLabel + "  lives: " + GamePlay.remainingLives);
		// The alert heading and description are added only while alertStatus is non-zero.
		sb.AppendLine("game status: " + Monitor.gameStatus + "  alert: " + Monitor.alertStatus
			+ (Monitor.alertStatus != 0 ? "  " + Quote(Monitor.responseHeading) + " " + Quote(Monitor.responseDescription) : ""));
		GameObject[] live = Host.Live();
		// Any listed object whose name contains "Panel" is included, such as AlertPanel6,
		// PausePanel or LoadingPanel.
		sb.AppendLine("panels: " + string.Join(", ", live.Where(g => g.name.Contains("Panel")).Select(g => g.name)));
		sb.AppendLine("shown: " + string.Join(", ", live.Select(g => g.GetComponent<GUITexture>()).Where(t => t != null && t.enabled && OnScreen(t.transform.position)).Select(t => t.name)));
		foreach (GameObject g in live)
		{
			GUIText guiText = g.GetComponent<GUIText>();
			Text text = g.GetComponent<Text>();
			// An enabled GUIText wins over an enabled Text. A disabled component counts as empty,
			// and empty values are skipped.
			string value = guiText != null && guiText.enabled ? guiText.text : text != null && text.enabled ? text.text : "";
			if (value != "") sb.AppendLine("  " + g.name + ": " + Quote(value));
		}
		if (gp != null && Camera.main != null)
		{
			// Casts from the screen centre up to 600 units, which reports what the crosshair would
			// hit.
			bool hit = Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0)), out RaycastHit aim, 600);
			sb.AppendLine("aim: " + (hit ? aim.transform.name + " (" + aim.transform.tag + ") at " + aim.point : "nothing"));
		}
		// The local function writes into the same builder, so each unit line keeps its place in
		// the listing order.
		void Unit(Component c, object status, int health, bool laser = false)
		{
			sb.AppendLine("  " + c.name + ": " + status + "  health " + health + "  at " + c.transform.position + (laser ? "  laser on" : ""));
		}
		// Only snipers get an actualLaser in Scenes, so only they can show "laser on".
		foreach (Enemy e in Object.FindObjectsOfType(typeof(Enemy)))
			Unit(e, e.enemyStatus, e.enmHealth, e.actualLaser != null && e.actualLaser.gameObject.activeSelf);
		// A bot shows as destroyed once its destroyFlag is set or its health is at or below zero;
		// otherwise it shows as chasing.
		foreach (Bots b in Object.FindObjectsOfType(typeof(Bots)))
			Unit(b, b.destroyFlag != 0 || b.health <= 0 ? "destroyed" : "chasing", b.health);
		// Flying bots tagged "flyingBot_0" are left out of the listing.
		foreach (FlyingBots f in Object.FindObjectsOfType(typeof(FlyingBots)))
			if (f.tag != "flyingBot_0") Unit(f, "status " + f.status, f.enmHealth);
		// The model shown is the first active one among the selection's players.
		if (PlayerSelection.@delegate != null)
			sb.AppendLine("model: " + PlayerSelection.@delegate.players.First(p => p.gameObject.activeSelf).name
				+ "  turned: " + ObjectRotater.@delegate.transform.localEulerAngles.y.ToString("F0", CultureInfo.InvariantCulture));
		LevelsMap map = (LevelsMap)Object.FindObjectOfType(typeof(LevelsMap));
		if (map != null)
		{
			// The marker counts as on a level only when their positions match exactly. While the
			// marker is between two levels, it prints "moving".
			Transform on = map.levels.FirstOrDefault(l => l.position == map.target.position);
			// A level counts as cleared when its RawImage shows the map's completedTexture.
			string cleared = string.Join(", ", map.levels.Where(l => l.GetComponent<RawImage>().texture == map.completedTexture).Select(l => l.name));
			// A zero scale on the marker takes precedence and prints "hidden".
			sb.AppendLine("cleared: " + (cleared == "" ? "none" : cleared) + "  marker: " + (map.target.localScale == Vector3.zero ? "hidden" : on != null ? "on " + on.name : "moving"));
		}
		// Drops the final line break, so the console output has no blank line after it.
		return sb.ToString().TrimEnd();
	}

	/// <summary>Runs one typed command; returns what to print about it, if anything.</summary>
	public static string Command(string line)
	{
		// A null separator array splits on any whitespace, and empty entries are dropped, so runs
		// of spaces act as one.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with "#" return null, so nothing is printed for them.
		if (w.Length == 0 || w[0].StartsWith("#")) return null;
		// Numbers are parsed with the invariant culture, so "0.5" reads the same on every locale.
		float Number(int i) { return float.Parse(w[i], CultureInfo.InvariantCulture); }
		try
		{
			switch (w[0])
			{
				case "wait": Wait(Number(1)); return null;
				case "click": return Click(w[1]) ? null : "no active object named " + w[1];
				case "hold": return Hold(w[1]) ? null : "no active object named " + w[1];
				case "release": Release(); return null;
				// Any word other than "down", including "up", releases the button.
				case "key": Key(w[1], w[2] == "down"); return null;
				case "swipe": Swipe(Number(1), Number(2)); return null;
				case "show": return Show();
			}
		}
		catch (Exception ex) when (ex is IndexOutOfRangeException || ex is FormatException)
		{
			// A missing word (for example "click" with no name) or a bad number ends up here.
			// Other exceptions pass through.
			return "cannot read: " + line;
		}
		// Reached when the first word matches no case of the switch.
		return "unknown command: " + line + " (wait S, click NAME, hold NAME, release NAME, key Jump down|up, swipe DX DY, show)";
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		// Builders must be registered before the first load, since Load looks the scene up by
		// name.
		Scenes.RegisterAll();
		// The first argument picks the starting scene. Without one, FirstScene is loaded.
		Host.Load(args.Length > 0 ? args[0] : "FirstScene");
		// One frame runs before any input is read, so the scene's scripts are started before the
		// first command arrives.
		Session.Wait(Session.FrameTime);
		string line;
		// The loop ends when standard input ends; only non-null replies are printed.
		while ((line = Console.ReadLine()) != null)
		{
			string reply = Session.Command(line);
			if (reply != null) Console.WriteLine(reply);
		}
	}
}
