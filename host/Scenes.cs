// The three scenes, built in code from plain objects that carry the game's scripts. No art: a
// renderer or material is a blank placeholder. The host and the tests load them by name.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Both prefabs are rebuilt by each call to Asteroids and read by Contact and Health, so a
	/// scene builder must call Asteroids before either of those.
	/// </summary>
	static GameObject explosion, playerExplosion;

	/// <summary>
	/// The keys here are the names that Engine.Load and Application.LoadLevel use.
	/// </summary>
	public static void Register()
	{
		SceneManager.scenes["TitleScene"] = Title;
		SceneManager.scenes["GameScene"] = Game;
		SceneManager.scenes["LeaderboardScene"] = Leaderboard;
	}

	/// <summary>
	/// Objects sit on the y = 0 plane. With a parent, x and z are offsets from the parent's world
	/// position, and the parent setter keeps that world position. For example, a child at (0, 1) of
	/// Player at (14, 0, 5) ends up at world (14, 0, 6).
	/// </summary>
	static GameObject Make(string name, float x, float z, GameObject parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(x, 0, z);
		if (parent != null)
		{
			go.transform.position = go.transform.position + parent.transform.position;
			go.transform.parent = parent.transform;
		}
		return go;
	}

	/// <summary>
	/// Only the radius is set and the size stays zero, so Overlap treats this collider as a sphere.
	/// </summary>
	static GameObject Ball(GameObject go, float radius)
	{
		go.AddComponent<Collider>().radius = radius;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>
	/// The yaw is set after parenting, so the rotation setter stores it relative to the parent.
	/// </summary>
	static Transform Spawn(string name, float x, float z, GameObject parent, float yaw)
	{
		var t = Make(name, x, z, parent).transform;
		t.rotation = Quaternion.Euler(0, yaw, 0);
		return t;
	}

	static Text Label(string name, GameObject parent = null)
	{
		return Make(name, 0, 0, parent).AddComponent<Text>();
	}

	static DestroyByContact Contact(GameObject go, int scoreValue)
	{
		var c = go.AddComponent<DestroyByContact>();
		c.explosion = explosion;
		c.playerExplosion = playerExplosion;
		c.scoreValue = scoreValue;
		return c;
	}

	/// <summary>
	/// Engine.Prefab takes the object out of the live list, so it only exists once it is
	/// instantiated.
	/// </summary>
	static GameObject Explosion(string name)
	{
		var go = Make(name, 0, 0);
		go.AddComponent<AudioSource>();
		go.AddComponent<Done_DestroyByTime>().lifetime = 2;
		return Engine.Prefab(go);
	}

	/// <summary>
	/// A small asteroid's radius is half the big one's. Each asteroid is worth 5 points through
	/// Contact.
	/// </summary>
	static GameObject Asteroid(string name, float radius, GameObject smaller)
	{
		var go = Ball(Make(name, 0, 0, null, "Asteroid"), radius);
		go.AddComponent<Rigidbody>();
		go.AddComponent<Mover>().speed = 1.5f;
		go.AddComponent<RandomRotater>().tumble = 2;
		Contact(go, 5);
		if (smaller != null)
		{
			go.AddComponent<SpawnSmallerAsteroids>().asteroid = smaller;
		}
		go.AddComponent<Looping>();
		return Engine.Prefab(go);
	}

	// the prefabs both the title and the game use
	static GameObject Asteroids()
	{
		explosion = Explosion("Explosion");
		playerExplosion = Explosion("PlayerExplosion");
		// The small asteroid is built first, as the argument, so the big one can refer to it. Only
		// the big one is returned as the hazard.
		return Asteroid("Asteroid", 0.8f, Asteroid("SmallAsteroid", 0.4f, null));
	}

	static Text PressSpace(string nextScene, bool active)
	{
		var go = Make("PressSpace", 0, 0);
		go.AddComponent<SceneProgression>().nextSceneName = nextScene;
		// When inactive, Engine.Load's Awaken skips this object, so its SceneProgression gets
		// Awake only once something calls SetActive(true).
		go.SetActive(active);
		return go.AddComponent<Text>();
	}

	static void Background()
	{
		// This is the same centre as the Boundary box in the game scene.
		var go = Make("Background", 13.5f, 10);
		go.AddComponent<MeshRenderer>().material = new Material();
		go.AddComponent<OffsetScroller>().scrollSpeed = 0.1f;
	}

	static void Title()
	{
		// The title's controller gets only a hazard prefab.
		var gc = Make("GameController", 0, 0);
		gc.AddComponent<GameController>().hazard = Asteroids();
		gc.AddComponent<AudioSource>();
		PressSpace("GameScene", true);
		Background();
	}

	static GameObject Enemy(string name, GameObject shot, bool hard)
	{
		// A plain enemy is worth 10 points through Contact.
		var go = Ball(Make(name, 0, 0, null, "Enemy"), 0.7f);
		go.AddComponent<EnemyBehaviour>().shot = shot;
		Contact(go, 10);
		go.AddComponent<Rigidbody>();
		go.AddComponent<AudioSource>();
		go.AddComponent<Looping>();
		if (hard)
		{
			var weapon = go.AddComponent<Done_WeaponController>();
			weapon.shot = shot;
			// The enemy is at the origin while it is built, so its gun spawn is a child one unit
			// ahead along z.
			weapon.shotSpawn = Make("ShotSpawn", 0, 1, go).transform;
			weapon.fireRate = 1;
			weapon.delay = 0.5f;
		}
		return Engine.Prefab(go);
	}

	static void Health(GameObject boss, bool boss1, int scoreValue)
	{
		var health = boss.AddComponent<BossHealth>();
		health.boss1 = boss1;
		health.explosion = explosion;
		health.playerExplosion = playerExplosion;
		health.scoreValue = scoreValue;
		health.normalMat = new Material();
		health.hitMat = new Material();
		health.model = Make("Model", 0, 0, boss);
		health.model.AddComponent<MeshRenderer>().material = health.normalMat;
		// The first boss has a collider radius of 3 and the second boss 2.5. The Model child
		// carries the renderer, starting with normalMat.
		boss.AddComponent<Collider>().radius = boss1 ? 3 : 2.5f;
		boss.AddComponent<AudioSource>();
	}

	static GameObject Boss(GameObject shot)
	{
		var go = Make("Boss", 0, 0);
		var b = go.AddComponent<BossBehaviour>();
		b.shot = shot;
		// two guns of four: straight, then angled
		var s = new Transform[8];
		for (int i = 0; i < 8; i++)
		{
			// Indices 0 to 3 sit at x = -2 with yaws 0, -15, -30 and -45, and indices 4 to 7 sit
			// at x = 2 with yaws 0, 15, 30 and 45. For example, i = 5 gives x = 2 and a yaw of 1 *
			// 15 = 15.
			s[i] = Spawn("ShotSpawn" + i, i < 4 ? -2 : 2, 2, go, (i % 4) * (i < 4 ? -15 : 15));
		}
		b.shotSpawn1 = s[0]; b.shotSpawn1Angle1 = s[1]; b.shotSpawn1Angle2 = s[2]; b.shotSpawn1Angle3 = s[3];
		b.shotSpawn2 = s[4]; b.shotSpawn2Angle1 = s[5]; b.shotSpawn2Angle2 = s[6]; b.shotSpawn2Angle3 = s[7];
		Health(go, true, 100);
		return Engine.Prefab(go);
	}

	// children 0 and 1 are the laser guns; the big laser is an inactive long box across the field
	static GameObject SecondBoss(string name, GameObject shot)
	{
		var go = Make(name, 0, 0);
		var b = go.AddComponent<BossBehaviour>();
		b.boss1 = false;
		b.shot = shot;
		for (int i = 0; i < 2; i++)
		{
			// With i = 0 and i = 1, the two guns sit at z = -1.5 and z = 1.5, both turned 90
			// degrees. They are added first so that they become children 0 and 1, before the
			// turret, the model and the big laser.
			var gun = Spawn("LaserGun" + i, 1, i * 3 - 1.5f, go, 90).gameObject;
			var laser = gun.AddComponent<BossLaserScript>();
			laser.boss = go;
			laser.shot = shot;
			gun.AddComponent<AudioSource>();
		}
		var turret = Make("Turret", 1.5f, 0, go);
		var t = turret.AddComponent<BossTurretScript>();
		t.boss = go;
		t.shot = shot;
		turret.AddComponent<AudioSource>();
		Health(go, false, 75);
		b.bigLaser = Make("BigLaser", 16, 0, go, "MegaLaser");
		// A box is used because its size is nonzero. It spans x from 1 to 31 about the boss, 6
		// units in y and 1.5 units in z.
		b.bigLaser.AddComponent<Collider>().size = new Vector3(30, 6, 1.5f);
		Contact(b.bigLaser, 0);
		// While inactive, the big laser is not live, so its collider takes no part in Physics.
		b.bigLaser.SetActive(false);
		return Engine.Prefab(go);
	}

	static GameObject Pickup(string name, bool life, bool tripleshot, bool rapidfire, bool shield)
	{
		// Each flag turns on one effect of the pickup, and MegaShot sets all four.
		var go = Ball(Make(name, 0, 0, null, "Powerup"), 0.6f);
		var p = go.AddComponent<PickupScript>();
		p.life = life;
		p.tripleshot = tripleshot;
		p.rapidfire = rapidfire;
		p.shield = shield;
		go.AddComponent<Rigidbody>();
		go.AddComponent<Done_RandomRotator>().tumble = 1;
		return Engine.Prefab(go);
	}

	/// <summary>
	/// The three icons sit at x offsets 0, 1 and 2 from the counter, and only the first "shown" of
	/// them have their renderer enabled. Lives start with 3 showing and bombs with 1.
	/// </summary>
	static GameObject Counter(string name, int shown, float x)
	{
		var go = Make(name, x, 19);
		var counter = go.AddComponent<LifeCounter>();
		var icons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The icons are named after the counter, e.g. LifeCounter1 to LifeCounter3.
			icons[i] = Make(name + (i + 1), i, 0, go);
			icons[i].AddComponent<MeshRenderer>().enabled = i < shown;
		}
		counter.life1 = icons[0];
		counter.life2 = icons[1];
		counter.life3 = icons[2];
		return go;
	}

	static void Game()
	{
		// This call comes first so that the explosion prefabs exist before Contact(enemyShot)
		// reads them.
		var asteroid = Asteroids();
		var playerShot = Ball(Make("PlayerShot", 0, 0, null, "PlayerShot"), 0.2f);
		playerShot.AddComponent<Rigidbody>();
		playerShot.AddComponent<Mover>().speed = 20;
		playerShot.AddComponent<DestroyAfterTime>();
		playerShot.AddComponent<Looping>();
		Engine.Prefab(playerShot);
		var enemyShot = Ball(Make("EnemyShot", 0, 0, null, "EnemyShot"), 0.2f);
		enemyShot.AddComponent<Rigidbody>();
		enemyShot.AddComponent<Done_Mover>().speed = 8;
		enemyShot.AddComponent<Done_DestroyByTime>().lifetime = 3;
		Contact(enemyShot, 0);
		Engine.Prefab(enemyShot);
		var bomb = Ball(Make("MegaBomb", 0, 0, null, "MegaBomb"), 1);
		bomb.AddComponent<megaBomb>();
		Engine.Prefab(bomb);

		var gameObject = Make("GameController", 0, 0);
		var camera = Make("Main Camera", 0, 0);
		// The camera's position is taken from the value ScreenShake's origin field has right after
		// AddComponent.
		camera.transform.position = camera.AddComponent<ScreenShake>().origin;
		foreach (var name in new[] { "ScoreText", "WaveText", "GameOver", "FinalScore", "PowerupText", "BossWave" })
		{
			Label(name);
		}
		var lives = Counter("LifeCounter", 3, 1);
		var bombs = Counter("BombCounter", 1, 24);

		var player = Ball(Make("Player", 14, 5, null, "Player"), 0.5f);
		var controls = player.AddComponent<MovementControls>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<AudioSource>();
		player.AddComponent<Looping>();
		controls.shot = playerShot;
		controls.megaBomb = bomb;
		controls.bombCounter = bombs;
		// With the player at (14, 0, 5), the three shot spawns land at z = 6, at x = 14, 13.7 and
		// 14.3, with yaws 0, -15 and 15.
		controls.shotSpawn = Spawn("ShotSpawn", 0, 1, player, 0);
		controls.shotSpawn2 = Spawn("ShotSpawn2", -0.3f, 1, player, -15);
		controls.shotSpawn3 = Spawn("ShotSpawn3", 0.3f, 1, player, 15);
		// The engine child sits at world (14, 0, 4.2), just behind the ship.
		var engine = Make("Engine", 0, -0.8f, player);
		engine.AddComponent<ParticleSystem>();
		engine.AddComponent<EngineBehaviour>().ship = player;

		var gc = gameObject.AddComponent<GameController>();
		gc.hazard = asteroid;
		gc.hazardCount = 1;
		gc.boss = Boss(enemyShot);
		gc.boss2 = SecondBoss("SecondBoss", enemyShot);
		gc.boss22 = SecondBoss("SecondBossTwo", enemyShot);
		// The second copy of the second boss differs only in having movingUp set on its prefab.
		gc.boss22.GetComponent<BossBehaviour>().movingUp = true;
		gc.easyEnemy = Enemy("Enemy", enemyShot, false);
		gc.hardEnemy = Enemy("HardEnemy", enemyShot, true);
		gc.ship = player;
		gc.lifeCounter = lives;
		gc.energyShield = Engine.Prefab(Ball(Make("EnergyShield", 0, 0, null, "EnergyShield"), 1));
		var powerups = gameObject.AddComponent<SpawnPowerups>();
		powerups.health = Pickup("Health", true, false, false, false);
		powerups.rapidfire = Pickup("RapidFire", false, false, true, false);
		powerups.tripleshot = Pickup("TripleShot", false, true, false, false);
		powerups.shield = Pickup("Shield", false, false, false, true);
		powerups.megashot = Pickup("MegaShot", true, true, true, true);
		gameObject.AddComponent<AudioSource>();

		// The game scene scrolls its background with Done_BGScroller, whereas the title and
		// leaderboard use OffsetScroller.
		var scroller = Make("Background", 13.5f, 10).AddComponent<Done_BGScroller>();
		scroller.scrollSpeed = 2;
		scroller.tileSizeZ = 30;
		// enemy and boss shots that leave the play area are removed
		var boundary = Make("Boundary", 13.5f, 10);
		// Centred at (13.5, 0, 10), this box spans x from -2 to 29 and z from -2 to 22.
		boundary.AddComponent<Collider>().size = new Vector3(31, 10, 24);
		boundary.AddComponent<Done_DestroyByBoundary>();
	}

	/// <summary>
	/// The four labels are children of the row, in the order Pos, Name, Score, Wave, and callers
	/// pick them by that index.
	/// </summary>
	static Text[] Row(GameObject row)
	{
		return new[] { Label(row.name + "Pos", row), Label(row.name + "Name", row), Label(row.name + "Score", row), Label(row.name + "Wave", row) };
	}

	static void Leaderboard()
	{
		// On the leaderboard, the press-space prompt starts inactive and leads back to the title.
		var pressSpace = PressSpace("TitleScene", false);
		var player = Make("PlayerScore", 0, 0);
		var set = player.AddComponent<SetScoreScript>();
		var texts = Row(player);
		set.pos = texts[0];
		set.name = texts[1];
		set.score = texts[2];
		set.wave = texts[3];
		set.pressSpace = pressSpace;
		player.AddComponent<RectTransform>();
		// Rows Score1 to Score5 get posNumber 1 to 5, and each points at the player's score row.
		for (int i = 1; i <= 5; i++)
		{
			var row = Make("Score" + i, 0, 0);
			var premade = row.AddComponent<PremadeScoreScript>();
			premade.posNumber = i;
			premade.playerScore = player;
			texts = Row(row);
			premade.pos = texts[0];
			premade.name = texts[1];
			premade.score = texts[2];
			premade.wave = texts[3];
		}
		Background();
	}
}
