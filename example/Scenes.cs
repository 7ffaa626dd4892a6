// The host's scene builders: each builds in code what that scene would hold, with the fields the
// game's scripts use set. Art (textures, clips, fonts, avatars, materials) is blank named placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void RegisterAll()
	{
		Host.Register("FirstScene", FirstScene);
		Host.Register("HelpScene", HelpScene);
		Host.Register("PlayerSelection", PlayerSelectionScene);
		Host.Register("AreaScene", AreaScene);
		// Registers level_1 to level_40, one per value of Monitor.MAX_LEVEL.
		for (int n = 1; n <= Monitor.MAX_LEVEL; n++)
		{
			// The loop counter is copied into a fresh variable on each pass. Without the copy,
			// every lambda would share the one counter and build level 41.
			int level = n;
			Host.Register("level_" + n, () => Level(level));
		}
	}

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the local position, so x, y and z are relative to the parent. A
		// null parent means world coordinates.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Ui(string name, Transform parent = null)
	{
		// UI objects get a RectTransform at creation. They are not given a position, so they sit
		// at the origin unless it is set later.
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.parent = parent;
		return go;
	}

	static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	static Texture2D Tex(string name) { return new Texture2D { name = name }; }
	static Text Label(string name, Transform parent) { return Ui(name, parent).AddComponent<Text>(); }

	/// <summary>
	/// The visible flag only enables or disables the Renderer. For example, the bomber's HeldBomb
	/// is built hidden.
	/// </summary>
	static Transform Part(string name, GameObject parent, float x, float y, float z, bool visible = true)
	{
		GameObject go = Obj(name, parent.transform, x, y, z);
		go.AddComponent<Renderer>().enabled = visible;
		return go.transform;
	}

	static Transform Visual(string name)
	{
		GameObject go = Obj(name);
		go.AddComponent<Renderer>();
		// Every object passed through Host.Prefab becomes a template; the scripts get the result
		// through their prefab fields.
		return Host.Prefab(go).transform;
	}

	static Transform Effect(string name)
	{
		Transform effect = Visual(name);
		// Every effect template carries DestroySelf.
		effect.gameObject.AddComponent<DestroySelf>();
		return effect;
	}

	static GameObject Solid(string name, string tag, Vector3 at, Vector3 size)
	{
		GameObject go = Obj(name, null, at.x, at.y, at.z);
		go.tag = tag;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	/// <summary>
	/// The x and y here are the same coordinates that Session.OnScreen tests. The inset is in
	/// pixels for a 960 by 640 screen.
	/// </summary>
	static GUITexture Gui(string name, float x, float y, Rect inset, Transform parent = null)
	{
		GUITexture gui = Obj(name, parent, x, y, 0).AddComponent<GUITexture>();
		gui.pixelInset = inset;
		return gui;
	}

	static ButtonResponder MenuButton(int number, Transform parent = null)
	{
		GameObject go = Ui("Button" + number, parent);
		// The RawImage is added before the ButtonResponder, because ButtonListener.Start reads it
		// with GetComponent when the button starts.
		go.AddComponent<RawImage>();
		ButtonResponder button = go.AddComponent<ButtonResponder>();
		button.buttonNumber = number;
		return button;
	}

	/// <summary>The Monitor with an alert panel for each status given (with its buttons), the alert texts and a loading panel.
	/// Panels are built shown, so their buttons start with the scene; the Monitor hides them on its first frame.</summary>
	static Monitor AddMonitor(params (int status, int[] buttons)[] alerts)
	{
		Monitor monitor = Obj("Monitor").AddComponent<Monitor>();
		// There are nine slots, so statuses 0 to 8 can have a panel. Monitor.Update shows the
		// heading and description only for a status whose slot holds a panel.
		monitor.alertPanels = new Transform[9];
		foreach (var (status, buttons) in alerts)
		{
			Transform panel = Ui("AlertPanel" + status, monitor.transform).transform;
			foreach (int b in buttons) MenuButton(b, panel);
			// A status given with an empty button list still gets a panel, so its texts show.
			// Level 8's alert is built that way.
			monitor.alertPanels[status] = panel;
		}
		monitor.headingText = Label("AlertHeading", monitor.transform);
		monitor.descriptionText = Label("AlertDescription", monitor.transform);
		// The loading panel starts hidden and appears only through Monitor.activateLoading.
		monitor.loadingPanel = Hidden(Ui("LoadingPanel", monitor.transform)).transform;
		return monitor;
	}

	static void AddMusic()
	{
		MusicPlayingScript music = Obj("Music").AddComponent<MusicPlayingScript>();
		music.menuMusic = Clip("menuMusic");
		music.cashSound = Clip("cash");
	}

	static void FirstScene()
	{
		// The alert panel for status 6 holds buttons 104 and 101. Buttons 1, 2 and 121 sit loose
		// in the scene.
		AddMonitor((6, new[] { 104, 101 }));
		AddMusic();
		MenuButton(1);
		MenuButton(2);
		MenuButton(121);
	}

	static void HelpScene()
	{
		// No alert panels are built here, so every slot is null and the heading and description
		// stay hidden.
		AddMonitor();
		MenuButton(3);
	}

	static void PlayerSelectionScene()
	{
		AddMonitor();
		GameObject holder = Obj("Models");
		holder.AddComponent<ObjectRotater>();
		PlayerSelection selection = Obj("PlayerSelection").AddComponent<PlayerSelection>();
		// Four models, Player1 to Player4, hang under the Models holder that carries the
		// ObjectRotater.
		selection.players = Enumerable.Range(1, 4).Select(i => Part("Player" + i, holder, 0, 0, 0)).ToArray();
		foreach (int b in new[] { 201, 202, 203, 204 }) MenuButton(b);
	}

	static void AreaScene()
	{
		// Built after the buttons, so the map's Start runs after theirs (their OnStart clears the alert).
		Monitor monitor = AddMonitor((4, new[] { 103 }));
		// The doors start at y 1 and -1, outside the range Session.OnScreen counts.
		// Monitor.closeDoor slides both to y 0, and openDoor slides them back.
		monitor.topDoor = Gui("TopDoor", 0, 1, new Rect(0, 0, 960, 320));
		monitor.bottomDoor = Gui("BottomDoor", 0, -1, new Rect(0, 320, 960, 320));
		MenuButton(3);
		LevelsMap map = Ui("LevelMap").AddComponent<LevelsMap>();
		map.completedTexture = Tex("levelCleared");
		// There is one mark per level. Mark i sits at x 80 + 120i, and its y cycles through 200,
		// 280 and 360. For example, Level1 is at (80, 200), Level3 at (320, 360) and Level4 back
		// at (440, 200).
		map.levels = Enumerable.Range(0, Monitor.MAX_LEVEL).Select(i =>
		{
			GameObject mark = Ui("Level" + (i + 1), map.transform);
			mark.transform.localPosition = new Vector3(80 + 120 * i, 200 + 80 * (i % 3), 0);
			mark.AddComponent<RawImage>();
			return mark.transform;
		}).ToArray();
		// Session.Show compares this marker's position with the level marks. The MarkerRing child
		// moves and scales with it.
		map.target = Ui("Marker", map.transform).transform;
		Ui("MarkerRing", map.target);
	}

	static Transform Bullet(string name)
	{
		GameObject go = Obj(name);
		go.AddComponent<Renderer>();
		go.AddComponent<EnemyBullet>();
		// A trigger sphere of radius 0.3 with a gravity-free Rigidbody lets EnemyBullet's
		// OnTriggerEnter fire while the bullet flies straight.
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 0.3f;
		go.AddComponent<Rigidbody>().useGravity = false;
		return Host.Prefab(go).transform;
	}

	static Transform RagdollPrefab(string name)
	{
		GameObject go = Obj(name);
		Ragdoll ragdoll = go.AddComponent<Ragdoll>();
		ragdoll.body = go.AddComponent<Rigidbody>();
		ragdoll.head = Obj("Head", go.transform, 0, 1.6f, 0).AddComponent<Rigidbody>();
		// Gravity is off on both body and head.
		ragdoll.body.useGravity = ragdoll.head.useGravity = false;
		return Host.Prefab(go).transform;
	}

	static Transform Bomb()
	{
		// The blast is a separate template: a trigger of radius 2.5 tagged "bomb", carrying
		// DestroySelf. The bomb template holds a reference to it through BombThrow.blastEffect.
		GameObject blast = Obj("BombBlast");
		blast.tag = "bomb";
		SphereCollider sphere = blast.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 2.5f;
		blast.AddComponent<DestroySelf>();
		GameObject bomb = Obj("Bomb");
		bomb.AddComponent<Renderer>();
		bomb.AddComponent<BombThrow>().blastEffect = Host.Prefab(blast).transform;
		return Host.Prefab(bomb).transform;
	}

	/// <summary>A ground soldier (type 1), sniper (type 0) or bomber (type 2).</summary>
	static Transform EnemyPrefab(string name, int type, Transform bullet, Transform bomb)
	{
		GameObject root = Obj(name);
		Enemy enemy = root.AddComponent<Enemy>();
		enemy.enmType = type;
		root.AddComponent<Animator>();
		// Only types 1 and 2 get a NavMeshAgent, so the sniper (type 0) has none.
		if (type != 0) root.AddComponent<NavMeshAgent>().speed = 4;
		CapsuleCollider body = root.AddComponent<CapsuleCollider>();
		body.center = new Vector3(0, 1, 0);
		// The body capsule is enabled only on the sniper.
		body.enabled = type == 0;
		enemy.body = Part("Body", root, 0, 1, 0);
		enemy.gun = Part("Gun", root, 0.3f, 1.2f, 0.4f);
		// The health bar sits under a holder 2.8 above the root.
		enemy.healthBar = Obj("HealthBar", Obj("HealthBarHolder", root.transform, 0, 2.8f, 0).transform).transform;
		enemy.bulletSpawnPoint = Obj("BulletSpawn", root.transform, 0, 1.8f, 0.8f).transform;
		enemy.muzzleFlash = Obj("MuzzleFlash", enemy.bulletSpawnPoint).transform;
		enemy.bulletPrefab = bullet;
		enemy.effect = Effect("BloodHit");
		enemy.ragdoll = RagdollPrefab(name + "Ragdoll");
		enemy.bulletsPerSecond = 2;
		enemy.sound_dead = new[] { Clip("enemyDead") };
		enemy.sound_grunt = new[] { Clip("grunt") };
		enemy.sound_alert = Clip("bombAlert");
		enemy.sound_DeadSnipper = Clip("sniperDead");
		GameObject head = Obj("Head", root.transform, 0, 2.3f, 0);
		// The "head" tag and HeadParent let a hit on this sphere be traced back to the enemy root.
		head.tag = "head";
		head.AddComponent<SphereCollider>().radius = 0.3f;
		head.AddComponent<HeadParent>().parent = root.transform;
		// The sniper's laser starts inactive; Session.Show reports "laser on" once it becomes
		// active.
		if (type == 0) enemy.actualLaser = Hidden(Obj("Laser", root.transform)).transform;
		if (type == 2)
		{
			// The bomber's held bomb is drawn hidden, and its spawn point is at the same spot. A
			// small box collider is added on its neck.
			enemy.bomb = Part("HeldBomb", root, 0.3f, 1.8f, 0.3f, false);
			enemy.bombPrefab = bomb;
			enemy.bombSpawnPoint = Obj("BombSpawn", root.transform, 0.3f, 1.8f, 0.3f).transform;
			enemy.neckForType2 = Obj("Neck", root.transform, 0, 2, 0).transform;
			enemy.neckForType2.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		}
		return Host.Prefab(root).transform;
	}

	static Transform Bot()
	{
		GameObject root = Obj("Bot");
		// The root is tagged "bot". The child trigger of radius 1 is tagged "botCollider", which
		// keeps the two apart.
		root.tag = "bot";
		Bots bot = root.AddComponent<Bots>();
		root.AddComponent<NavMeshAgent>().speed = 3;
		root.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
		GameObject sensor = Obj("BotCollider", root.transform);
		sensor.tag = "botCollider";
		SphereCollider sphere = sensor.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 1;
		bot.body = Part("Body", root, 0, 0.5f, 0);
		bot.animationObject = Obj("Animated", root.transform).transform;
		bot.animationObject.gameObject.AddComponent<Animation>();
		bot.healthBar = Obj("HealthBar", Obj("HealthBarHolder", root.transform, 0, 1.5f, 0).transform).transform;
		bot.textureArray = new[] { Tex("bot1"), Tex("bot2") };
		bot.effectPrefab = Effect("BotExplosion");
		bot.sound_alert = Clip("botAlert");
		bot.alertSound = Clip("botArrives");
		// Three health. The same value is used for flying bots.
		bot.health = 3;
		GameObject alert = Obj("BotAlert");
		alert.AddComponent<GUITexture>();
		// The alert GUITexture is kept as a template of its own.
		bot.guiTexture_alertPrefab = Host.Prefab(alert).transform;
		return Host.Prefab(root).transform;
	}

	static Transform FlyingBot()
	{
		GameObject root = Obj("FlyingBot");
		FlyingBots bot = root.AddComponent<FlyingBots>();
		root.AddComponent<Renderer>();
		root.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1, 1.5f);
		bot.body = Part("Body", root, 0, 0, 0);
		bot.pointLight = Obj("PointLight", root.transform).transform;
		bot.bulletSpawnPoint = Obj("BulletSpawn", root.transform, 0, 0, 1).transform;
		// Each call builds a fresh bullet template.
		bot.bulletPrefab = Bullet("FlyingBotBullet");
		bot.healthBar = Obj("HealthBar", Obj("HealthBarHolder", root.transform, 0, 1, 0).transform).transform;
		bot.textureArray = new[] { Tex("flyingBot1"), Tex("flyingBot2") };
		bot.alertSound = Clip("flyingBotArrives");
		bot.hitClip = Clip("flyingBotHit");
		bot.blastEffect = Effect("FlyingBotExplosion");
		bot.hitEffect = Effect("FlyingBotSpark");
		bot.enmHealth = 3;
		bot.bulletsPerSecond = 2;
		return Host.Prefab(root).transform;
	}

	static Transform[] Points(string name, params Vector3[] at)
	{
		// Points are named from the given name plus their index, such as CoverPoint0 to
		// CoverPoint5, and all start tagged "empty".
		return at.Select((p, i) =>
		{
			GameObject go = Obj(name + i, null, p.x, p.y, p.z);
			go.tag = "empty";
			return go.transform;
		}).ToArray();
	}

	static Transform CoverTarget(string name, string tag, float x)
	{
		GameObject go = Obj(name, null, x, 0, 0);
		go.tag = tag;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 1, 0);
		box.size = new Vector3(1, 2, 1);
		box.isTrigger = true;
		// The cover targets are trigger boxes that start disabled. LeftCover is at x 0 and
		// RightCover at x 6.
		box.enabled = false;
		return go.transform;
	}

	static Button_GamePlay GameButton(string name, Button button, float x, Transform parent = null)
	{
		// Each button is 100 by 60 pixels at height 20, with its pixel x given by the caller.
		GUITexture gui = Gui(name, 0, 0, new Rect(x, 20, 100, 60), parent);
		Button_GamePlay b = gui.gameObject.AddComponent<Button_GamePlay>();
		b.button = button;
		return b;
	}

	/// <summary>A level: the player at the left cover looking down +z, enemy cover points ahead of its aim.</summary>
	static void Level(int n)
	{
		// Each tag is set on its solid here: land, building, iron, streetLight, drum and Untagged
		// for the crate.
		Solid("Ground", "land", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
		Solid("Wall", "building", new Vector3(0, 5, 35), new Vector3(80, 10, 1));
		Solid("IronPole", "iron", new Vector3(-6, 1.5f, 18), new Vector3(0.5f, 3, 0.5f));
		Solid("StreetLight", "streetLight", new Vector3(6, 2, 18), new Vector3(0.5f, 4, 0.5f));
		GameObject drum = Solid("Drum", "drum", new Vector3(-1.6f, 0.6f, 19.5f), new Vector3(1, 1.2f, 1));
		// The Blast sits on the drum's child. Blast.ReduceHealth uses transform.parent to place
		// the explosion, measure the range and destroy the drum.
		Obj("DrumBlast", drum.transform).AddComponent<Blast>().blastEffect = Effect("DrumExplosion");
		EnemyCoverPointHealth crate = Solid("Crate", "Untagged", new Vector3(3.5f, 0.75f, 17), new Vector3(1.5f, 1.5f, 1.5f)).AddComponent<EnemyCoverPointHealth>();
		crate.hitEffect = Effect("CrateHit");
		crate.smokeEffect = Effect("Smoke");

		GameObject camera = Obj("MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		ShooterGameCamera view = camera.AddComponent<ShooterGameCamera>();
		// The sit and shoot offsets are mirror images in x, one set for each side.
		view.pivotOffsetSitLeftSide = new Vector3(0.8f, 1.6f, -3);
		view.pivotOffsetSitRightSide = new Vector3(-0.8f, 1.6f, -3);
		view.pivotOffsetShootRightHand = new Vector3(0.8f, 1.6f, -2.5f);
		view.pivotOffsetShootLeftHand = new Vector3(-0.8f, 1.6f, -2.5f);
		view.actualMinHorizotalAngle = -20;
		view.actualMaxHorizotalAngle = 35;
		// The FovCube sits 60 ahead on z.
		view.fovCube = Obj("FovCube", null, 0, 0, 60).transform;

		GameObject player = Obj("Player");
		player.layer = LayerMask.NameToLayer("Player");
		GamePlay gp = player.AddComponent<GamePlay>();
		player.AddComponent<Animator>();
		player.AddComponent<NavMeshAgent>().speed = 5;
		// The standing box starts disabled; the capsule of radius 0.4 stays enabled.
		BoxCollider stand = player.AddComponent<BoxCollider>();
		stand.center = new Vector3(0, 1, 0);
		stand.size = new Vector3(1, 2, 1);
		stand.enabled = false;
		CapsuleCollider sensor = player.AddComponent<CapsuleCollider>();
		sensor.center = new Vector3(0, 1, 0);
		sensor.radius = 0.4f;
		gp.camerScriptObj = view;
		gp.SmoothLookAtScript = camera.AddComponent<SmoothLookAt>();
		// The aim point is a child of the camera, 30 ahead of it.
		gp.playerTarget = Obj("AimPoint", camera.transform, 0, 0, 30).transform;
		gp.botTarget = Obj("BotTarget", player.transform, 0, 1.2f, 0).transform;
		gp.winEffect = Hidden(Obj("WinEffect", player.transform)).transform;
		gp.leftTarget = CoverTarget("LeftCover", "leftTarget", 0);
		gp.rightTarget = CoverTarget("RightCover", "rightTarget", 6);
		gp.playerMoveTarget = Obj("MoveTarget").transform;
		gp.playersArray = new Transform[4];
		gp.gunsArray = new Transform[4];
		gp.spawnPointsArray = new Transform[4];
		gp.muzzleFlashArray = new Transform[4];
		gp.ragdoll = new Transform[4];
		// Index i of playersArray, gunsArray, spawnPointsArray, muzzleFlashArray and ragdoll all
		// belong to Character i+1. Each array holds four entries.
		for (int i = 0; i < 4; i++)
		{
			GameObject character = Obj("Character" + (i + 1), player.transform);
			Part("Model", character, 0, 0, 0);
			gp.playersArray[i] = character.transform;
			gp.gunsArray[i] = Part("Gun", character, 0.3f, 1.3f, 0.4f);
			gp.spawnPointsArray[i] = Obj("Muzzle", character.transform, 0.3f, 1.5f, 0.6f).transform;
			gp.muzzleFlashArray[i] = Obj("MuzzleFlash", gp.spawnPointsArray[i]).transform;
			GameObject ragdoll = Obj("PlayerRagdoll" + (i + 1));
			ragdoll.AddComponent<PlayerRagdoll>().target = Obj("Head", ragdoll.transform, 0, 1.6f, 0).transform;
			// Each character gets its own PlayerRagdoll template, with its target on a head 1.6
			// up.
			gp.ragdoll[i] = Host.Prefab(ragdoll).transform;
		}
		// Four avatars, one per character slot, and five blood textures.
		gp.avatarsArray = Enumerable.Range(1, 4).Select(i => new Avatar { name = "avatar" + i }).ToArray();
		gp.wallHoleMaterial = new Material { name = "wallHole" };
		gp.metalHoleMaterial = new Material { name = "metalHole" };
		gp.bloodEffectTextureArray = Enumerable.Range(1, 5).Select(i => Tex("blood" + i)).ToArray();
		gp.texture_dead = Tex("dead");
		gp.texture_healthAlert = Tex("healthAlert");
		GameObject label = Obj("HeadShotLabel");
		label.AddComponent<GUIText>().text = "Head Shot!";
		label.AddComponent<DestroySelf>();
		// The head-shot label is a template whose GUIText already reads "Head Shot!".
		gp.labelPrefab = Host.Prefab(label).transform;
		gp.bombPrefab = Bomb();
		gp.bulletPrefab = Visual("PlayerBullet");
		gp.effect = Effect("Explosion");
		gp.bulletHitEffect = Effect("BulletHit");
		gp.sparkEffect = Effect("Spark");
		gp.holeEffect = Visual("Hole");
		gp.bgMusic = Clip("gameMusic");
		gp.sound_Shoot = Clip("shoot");
		gp.sound_metal1 = Clip("metal1");
		gp.sound_metal2 = Clip("metal2");
		gp.sound_wall = Clip("wall");
		gp.sound_headShot = Clip("headShot");
		gp.sound_playerDead = Clip("playerDead");
		gp.sound_PlayerHited = Clip("playerHit");
		gp.sound_Blast = new[] { Clip("blast1"), Clip("blast2") };
		gp.sound_button = Clip("button");

		Rect full = new Rect(0, 0, 960, 640);
		// Here the doors sit at y 0, unlike in the area scene. Both halves are inside the range
		// Session.OnScreen counts, so both are listed as shown at the start.
		gp.gui_Topdoor = Gui("TopDoor", 0, 0, new Rect(0, 320, 960, 320));
		gp.gui_buttomdoor = Gui("BottomDoor", 0, 0, new Rect(0, 0, 960, 320));
		// The bomb warning and the indicator start disabled.
		gp.gui_bomb = Gui("BombWarning", 0, 0, new Rect(380, 400, 200, 100));
		gp.gui_bomb.enabled = false;
		gp.gui_bloodEffect = Gui("BloodEffect", 0, 0, full);
		gp.gui_Alert = Gui("AlertBox", 0, 0, new Rect(10, 400, 380, 140));
		gp.gui_indicator = Gui("Indicator", 0, 0, new Rect(640, 280, 200, 80));
		gp.gui_indicator.enabled = false;
		gp.gui_blackBg = Gui("BlackBackground", 0, 0, full);
		gp.gui_Health = Gui("Health", 0, 0, new Rect(20, 590, 200, 30));
		// DeadAlert starts at y 1, outside the range Session.OnScreen counts.
		gp.gui_DeadAlert = Gui("DeadAlert", 0, 1, new Rect(280, 160, 400, 320));
		gp.gui_healthAlert = Gui("HealthAlert", 0, 0, full);
		gp.leftBtn = GameButton("Left", Button.left, 20).GetComponent<GUITexture>();
		gp.rightBtn = GameButton("Right", Button.right, 140).GetComponent<GUITexture>();
		// The pause button is the only game button moved, to y 0.85.
		GameButton("Pause", Button.btnPaused, 860).transform.localPosition = new Vector3(0, 0.85f, 0);
		gp.gui_PauseAlert = Gui("PauseAlert", 0, 0, new Rect(280, 160, 400, 320));
		// Resume and Restart are children of PauseAlert.
		GameButton("Resume", Button.btnResume, 330, gp.gui_PauseAlert.transform);
		GameButton("Restart", Button.btnRestart, 530, gp.gui_PauseAlert.transform);
		gp.gui_NextLevel = Gui("NextLevel", 0, 0, new Rect(380, 100, 200, 80));
		gp.text_Alert = Obj("AlertText").AddComponent<GUIText>();

		FireBullets fire = Gui("FireButton", 0, 0, new Rect(780, 40, 150, 150)).gameObject.AddComponent<FireBullets>();
		fire.texture_rightNormal = Tex("fire");
		fire.texture_rightGlow = Tex("fireGlow");
		// The fire button gets the same ShooterGameCamera the player uses.
		fire.cameraRotation = view;
		MenuButton(4);
		MenuButton(5);

		// Alert panels are built for statuses 2, 4, 6 and 8. The panel for 8 has no buttons.
		Monitor monitor = AddMonitor((2, new[] { 100, 101 }), (4, new[] { 103 }), (6, new[] { 104, 101 }), (8, new int[0]));
		monitor.pausePanel = Ui("PausePanel", monitor.transform).transform;
		// Monitor.Update shows these pause buttons only while gameStatus is 10.
		foreach (int b in new[] { 6, 10, 11, 3 }) MenuButton(b, monitor.pausePanel);
		monitor.enemiesText = Label("Kills", monitor.transform);
		monitor.livesText = Label("Lives", monitor.transform);
		monitor.healthBar = Ui("HealthBar", monitor.transform).transform;
		AddMusic();

		GameOver over = Ui("GameOver").AddComponent<GameOver>();
		// The result panel hangs under the GameOver object but is held by the Monitor, which shows
		// it for gameStatus 21 to 24.
		monitor.gameOverPanel = Ui("GameOverPanel", over.transform).transform;
		over.headingLabel = Label("ResultHeading", monitor.gameOverPanel);
		over.descriptionLabel = Label("ResultDescription", monitor.gameOverPanel);
		over.timeTaken = Label("TimeTaken", monitor.gameOverPanel);
		over.timeBest = Label("Results", monitor.gameOverPanel);
		over.tickSound = Clip("tick");
		over.hitSound = Clip("hit");
		over.englishFont = new Font { name = "english" };
		over.arabicFont = new Font { name = "arabic" };
		foreach (int b in new[] { 8, 9, 102, 7, 3 }) MenuButton(b, monitor.gameOverPanel);

		EnemyManager manager = Obj("EnemyManager").AddComponent<EnemyManager>();
		manager.level = n;
		manager.txt_Info = Obj("EnemiesInfo").AddComponent<GUIText>();
		// The next-level button gets the enemy manager and both gameplay doors.
		Button_NextLevel next = gp.gui_NextLevel.gameObject.AddComponent<Button_NextLevel>();
		next.enmManagerScript = manager;
		next.gui_topDoor = gp.gui_Topdoor;
		next.gui_buttomDoor = gp.gui_buttomdoor;
		// Six ground cover points stand between z 20 and z 26, ahead of the player at the origin.
		manager.enmCoverPtArray = Points("CoverPoint", new Vector3(0.8f, 0, 20), new Vector3(-3, 0, 21), new Vector3(4, 0, 21),
			new Vector3(-6, 0, 23), new Vector3(7, 0, 23), new Vector3(1.5f, 0, 26));
		manager.topEnmCoverPtArray = Points("TopCoverPoint", new Vector3(-8, 6, 28), new Vector3(9, 6, 28));
		manager.enmSpnPointArray = Points("SpawnPoint", new Vector3(-12, 0, 40), new Vector3(12, 0, 40));
		Transform soldier = EnemyPrefab("Soldier", 1, Bullet("EnemyBullet"), null);
		// Bombers join from level 5, with at most two at once.
		manager.enemyPrefabArray = n >= 5 ? new[] { soldier, EnemyPrefab("Bomber", 2, null, Bomb()) } : new[] { soldier };
		manager.maximumBomer = n >= 5 ? 2 : 0;
		// Snipers join from level 2, bots from level 8 and flying bots from level 10. Below those
		// levels the arrays are empty and the maximums are 0.
		manager.snipperEnemy = n >= 2 ? EnemyPrefab("Sniper", 0, null, null) : null;
		manager.botsPrefabArray = n >= 8 ? new[] { Bot() } : new Transform[0];
		manager.maximumBot = n >= 8 ? 2 : 0;
		Transform flyingBot = n >= 10 ? FlyingBot() : null;
		// The same flying-bot template fills both slots.
		manager.flyingBotsArray = n >= 10 ? new[] { flyingBot, flyingBot } : new Transform[0];
		manager.maximumFlyingBots = n >= 10 ? 2 : 0;
		manager.flyingBotsCoverPointArray = Points("FlyingCoverPoint", new Vector3(-4, 5, 15), new Vector3(4, 5, 15), new Vector3(0, 6, 18));
		manager.flyingBotsSpawnPointArray = Points("FlyingSpawnPoint", new Vector3(-15, 8, 30), new Vector3(15, 8, 30));
		// Level 1 has 3 enemies; every other level has 4 + n, for example 11 at level 7 and 44 at
		// level 40.
		manager.totalEnm = n == 1 ? 3 : 4 + n;
		// Level 1 spawns nobody: its enemies stand at the first cover points from the start.
		if (n == 1)
			for (int i = 0; i < 3; i++)
			{
				Transform point = manager.enmCoverPtArray[i];
				// Placed at cover points 0 to 2, turned 180 degrees about y so they face back
				// toward the player.
				Enemy enemy = ((Transform)Object.Instantiate(soldier, point.position, Quaternion.Euler(0, 180, 0))).GetComponent<Enemy>();
				enemy.enemyStatus = EnemyStatus.actived;
				enemy.enmTargetPoint = point;
				// "full" marks the point as taken, unlike the "empty" tag Points gives.
				point.tag = "full";
			}
	}
}
