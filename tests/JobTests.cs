/*
 * Runs each game behaviour end to end: a test loads BarrenLand through Game, usually with the
 * enemy manager off, places bodies from Prefabs, sets axes, mouse aim and clicks, steps frames and
 * then checks positions, health, owners, cameras and UI text. With fixedDeltaTime at 0.02,
 * Game.Seconds(s) steps about s / 0.02 frames, so one second is 50 frames, and the ranges in the
 * asserts allow for that step size. Engine state is static and reset by Game.Load, so the tests
 * depend on running one at a time.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using Xunit;
using static Allegiance.Ownership;

/// <summary>
/// One test a job, through BarrenLand as the start builds it.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Finds bodies by their BasicWeapon, the component whose owner Game.Body sets, so the owner
	/// tells the player's body from enemies; destroyed bodies drop out of the count.
	/// </summary>
	static BasicWeapon[] Bodies() => Object.FindObjectsOfType<BasicWeapon>();
	static float Hp(GameObject body) => body.GetComponent<Health>().hp;

	/// <summary>
	/// Raises both current and maximum health to a million so that long runs of damage cannot kill
	/// the body; the first test then needs -2e6 to kill it.
	/// </summary>
	static void Tough(GameObject body)
	{
		var health = body.GetComponent<Health>();
		health.maxHp = health.hp = 1e6f;
	}

	[Fact]
	public void SpawnersGiveThePlayerABodyFirstThenEnemiesAfterTheirCooldownAndNothingOnceThePlayerDies()
	{
		Game.Load("BarrenLand");
		// Load has already stepped once for the scene; this extra step comes before the player's
		// body can be found.
		Engine.Step();
		var player = Bodies().Single(w => w.owner == PLAYER);
		Assert.Same(player.GetComponent<UnitController>(), Singleton<PlayerManager>.I.unit);
		Tough(player.gameObject);
		// One more step before the three enemies exist and the player's EnemyBehaviour reads as
		// off.
		Engine.Step();
		Assert.False(player.GetComponent<EnemyBehaviour>().enabled);
		var enemies = Bodies().Where(w => w != player).ToList();
		Assert.Equal(3, enemies.Count);
		Assert.All(enemies, w => Assert.Equal(ENEMY, w.owner));
		Assert.All(enemies, w => Assert.True(w.GetComponent<EnemyBehaviour>().enabled));

		// 2.9 s is about 145 frames, still short of the enemy spawners' cooldown, so the count
		// stays at the player plus three.
		Game.Seconds(2.9f);
		Assert.Equal(4, Bodies().Length);
		// A further 3.2 s passes at least one more cooldown; the range of 8 to 9 allows for where
		// the frame boundary falls.
		Game.Seconds(3.2f);
		var spawned = Bodies().Length;
		Assert.InRange(spawned, 8, 9);

		// Twice the toughened hp kills the player outright; death stops time, so Resume is needed
		// or the seven seconds below would change nothing.
		player.GetComponent<Health>().ChangeHealth(-2e6f);
		Engine.Step();
		Object.FindObjectsOfType<PauseUI>()[0].Resume();
		Game.Seconds(7);
		// Only the player's body is gone and no enemy was added, so spawning has stopped.
		Assert.Equal(spawned - 1, Bodies().Length);
		Assert.True(Singleton<PlayerManager>.I.unit == null);
	}

	[Fact]
	public void AxesMoveThePlayerBodyThatWay()
	{
		Game.LoadQuiet();
		var body = Game.Body(Prefabs.cleaver, Vector3.zero, PLAYER);
		Input.axes["Horizontal"] = 1;
		// Horizontal 1 for 50 frames moves the body a little over 3 units; the second check shows
		// the next second moved it along z only.
		Game.Seconds(1);
		Assert.InRange(body.transform.position.x, 3, 3.5f);
		Input.axes["Horizontal"] = 0;
		Input.axes["Vertical"] = -1;
		Game.Seconds(1);
		Assert.InRange(body.transform.position.z, -3.5f, -3);
		Assert.InRange(body.transform.position.x, 3, 3.5f);
	}

	[Fact]
	public void TheMousePointOnTheGroundIsTheLookTargetAndTheBodyTurnsToItUpright()
	{
		Game.LoadQuiet();
		var body = Game.Body(Prefabs.shooter, Vector3.zero, PLAYER);
		// Aim turns the ground point into screen coordinates around the camera, 20 pixels per unit
		// from the centre at 400, 300.
		Game.Aim(new Vector3(5, 0, 3));
		Game.Seconds(3);
		var look = Singleton<PlayerManager>.I.look.position;
		Assert.Equal(5, look.x, 1);
		Assert.Equal(3, look.z, 1);
		// A dot product above 0.999 keeps forward within about 2.6 degrees of the direction to the
		// point, and up.y of 1 means the body did not tilt.
		Assert.True(Vector3.Dot(body.transform.forward, new Vector3(5, 0, 3).normalized) > 0.999f);
		Assert.Equal(1, body.transform.up.y, 3);
	}

	[Fact]
	public void AShooterFiresOneBulletPerShootStateThatFliesForwardHurtsAnEnemyAndIsGone()
	{
		Game.LoadQuiet();
		Game.Body(Prefabs.shooter, Vector3.zero, PLAYER);
		// Game.Enemy sets the agent's speed to zero, so the target stays 12 units ahead.
		var enemy = Game.Enemy(Prefabs.cleaver, new Vector3(0, 0, 12));
		Game.Aim(enemy.transform.position);
		Game.Seconds(3);
		// Holding the button for 0.2 s, about 10 frames, still yields one bullet, as Single
		// asserts.
		Input.SetMouseButton(0, true);
		Game.Seconds(0.2f);
		Input.SetMouseButton(0, false);
		var bullet = Object.FindObjectsOfType<BulletBehaviour>().Single();
		Assert.Equal(PLAYER, bullet.owner);
		Assert.InRange(bullet.transform.position.z, 2.5f, 4);
		Game.Seconds(1);
		Assert.True(bullet == null);
		// From 100, one hit leaves about 90, so a bullet deals about 10 damage.
		Assert.InRange(Hp(enemy), 90, 91);
	}

	[Fact]
	public void BulletsAreGoneAtTheWallAndPastMaxDistance()
	{
		Game.LoadQuiet();
		// Standing at z -3 and aiming toward -z, the first bullet reaches the wall within 0.2 s.
		Game.Body(Prefabs.shooter, new Vector3(0, 0, -3), PLAYER);
		Game.Aim(new Vector3(0, 0, -10));
		Game.Seconds(0.5f);
		Game.Click(0);
		var atWall = Object.FindObjectsOfType<BulletBehaviour>().Single();
		Game.Seconds(0.2f);
		Assert.True(atWall == null);
		// Aimed along +x where nothing stops it, the second bullet is alive after 4.8 s and gone
		// by 5.1 s.
		Game.Aim(new Vector3(10, 0, -3));
		Game.Seconds(1);
		Game.Click(0);
		var far = Object.FindObjectsOfType<BulletBehaviour>().Single();
		Game.Seconds(4.8f);
		Assert.True(far);
		Game.Seconds(0.3f);
		Assert.True(far == null);
	}

	[Fact]
	public void ACleaverSwingHurtsAnEnemyInReachButNotItsOwnSideAndEndsWhenIdle()
	{
		Game.LoadQuiet();
		var body = Game.Body(Prefabs.cleaver, Vector3.zero, PLAYER);
		var enemy = Game.Enemy(Prefabs.shielder, new Vector3(0, 0, 2.5f));
		// The first child holds the swing's hit zone, enabled only while swinging.
		var zone = body.transform.GetChild(0).GetComponent<Collider>();
		Game.Aim(enemy.transform.position);
		Game.Seconds(3);
		// The click starts the swing; by the following step the zone is on and has hit the
		// shielder 2.5 units ahead for about 24 to 25, while the wielder keeps 100.
		Game.Click(0);
		Engine.Step();
		Assert.True(zone.enabled);
		Assert.InRange(Hp(enemy), 75, 76);
		Assert.Equal(100, Hp(body));
		// After 0.6 s the swing is over and the zone is off again.
		Game.Seconds(0.6f);
		Assert.False(zone.enabled);
	}

	[Fact]
	public void AnEnemyBulletEnteringThePlayersFieldTurnsBackAsThePlayersAndHurtsTheEnemy()
	{
		Game.LoadQuiet();
		var body = Game.Body(Prefabs.shielder, Vector3.zero, PLAYER);
		var enemy = Game.Enemy(Prefabs.shooter, new Vector3(0, 0, 7));
		BulletBehaviour turned = null;
		// Steps up to 500 frames, 10 s, until a bullet owned by PLAYER exists; the player never
		// clicks, so such a bullet must be an enemy shot turned by the field.
		for (var i = 0; i < 500 && !turned; i++)
		{
			Engine.Step();
			turned = Object.FindObjectsOfType<BulletBehaviour>().FirstOrDefault(b => b.owner == PLAYER);
		}
		Assert.True(turned);
		// Turned back means flying toward +z, at the enemy; over 8 s the enemy loses health and
		// the player none.
		Assert.True(turned.transform.forward.z > 0.99f);
		Game.Seconds(8);
		Assert.InRange(Hp(enemy), 0, 95);
		Assert.Equal(100, Hp(body));
	}

	[Fact]
	public void AWispTakesOverTheEnemyBodyItHitsAndOneThatHitsNothingExpires()
	{
		Game.LoadQuiet();
		var body = Game.Body(Prefabs.shooter, Vector3.zero, PLAYER);
		var enemy = Game.Enemy(Prefabs.cleaver, new Vector3(0, 0, 5));
		Game.Aim(enemy.transform.position);
		Game.Seconds(0.5f);
		Game.Click(1);
		// Two clicks yet a single wisp: the second press makes no other while this one is in
		// flight.
		Game.Click(1);
		Assert.Single(Object.FindObjectsOfType<PossessBullet>());
		Game.Seconds(0.5f);

		// Half a second later control, owner, AI, material and camera have moved to the hit enemy,
		// and the old body has become an enemy with the plain material.
		Assert.Same(enemy.GetComponent<UnitController>(), Singleton<PlayerManager>.I.unit);
		Assert.Equal(PLAYER, enemy.GetComponent<BasicWeapon>().owner);
		Assert.False(enemy.GetComponent<EnemyBehaviour>().enabled);
		Assert.Same(Prefabs.possessed, enemy.GetComponent<Renderer>().material);
		Assert.Same(enemy.transform, Singleton<CameraManager>.I.vCam.Follow);
		Assert.Equal(ENEMY, body.GetComponent<BasicWeapon>().owner);
		Assert.True(body.GetComponent<EnemyBehaviour>().enabled);
		Assert.Same(Prefabs.plain, body.GetComponent<Renderer>().material);

		// Aimed at nothing, the second wisp is alive after 4.8 s and gone by 5.1 s.
		Game.Aim(new Vector3(-10, 0, 5));
		Game.Seconds(0.5f);
		Game.Click(1);
		var wisp = Object.FindObjectsOfType<PossessBullet>().Single();
		Game.Seconds(4.8f);
		Assert.True(wisp);
		Game.Seconds(0.3f);
		Assert.True(wisp == null);
	}

	[Fact]
	public void AnEnemyShooterHoldsItsDistanceAimsAndFiresAtThePlayer()
	{
		Game.LoadQuiet();
		var body = Game.Body(Prefabs.cleaver, Vector3.zero, PLAYER);
		// Game.Body with ENEMY keeps the agent's speed, so this shooter moves; after about 10 s it
		// stands 5 units off, faces the player and has hit it.
		var enemy = Game.Body(Prefabs.shooter, new Vector3(0, 0, 10), ENEMY);
		Game.Seconds(9.9f);
		Assert.Equal(5, Vector3.Distance(enemy.transform.position, body.transform.position), 1);
		Assert.True(Vector3.Dot(enemy.transform.forward, (body.transform.position - enemy.transform.position).normalized) > 0.99f);
		Assert.True(Hp(body) < 100);
	}

	[Fact]
	public void EnemyCleaversChaseThePlayerThenHoldTheirOffsetInTheAwayPhase()
	{
		Game.LoadQuiet();
		var body = Game.Body(Prefabs.shielder, Vector3.zero, PLAYER);
		// Toughened so the cleaver's hits over 19 s cannot kill it.
		Tough(body);
		var enemy = Game.Body(Prefabs.cleaver, new Vector3(0, 0, 10), ENEMY);
		Game.Seconds(5);
		Assert.True(Vector3.Distance(enemy.transform.position, body.transform.position) < 0.1f);
		// 14 s after reaching the player, the shared phase is the away phase, and the cleaver
		// keeps 10 units off.
		Game.Seconds(14);
		Assert.True(Singleton<CleaverAI.Phase>.I.isAwayPhase);
		Assert.Equal(10, Vector3.Distance(enemy.transform.position, body.transform.position), 1);
	}

	[Fact]
	public void EnemyShieldersGatherAtTheSwarmPointBetweenThePlayerAndTheAim()
	{
		Game.LoadQuiet();
		Game.Body(Prefabs.cleaver, Vector3.zero, PLAYER);
		var enemy = Game.Body(Prefabs.shielder, new Vector3(0, 0, -10), ENEMY);
		// The swarm point lies toward the aim at x 10, from 4 to 13 along x and on z 0; after 24.5
		// s the shielder stands on it.
		Game.Aim(new Vector3(10, 0, 0));
		Game.Seconds(24.5f);
		var swarm = Singleton<ShielderAI.Swarm>.I.transform.position;
		Assert.InRange(swarm.x, 4, 13);
		Assert.Equal(0, swarm.z, 1);
		Assert.True(Vector3.Distance(enemy.transform.position, swarm) < 0.1f);
	}

	[Fact]
	public void HealthStartsInvulnerableRegeneratesUpToMaxAndAtZeroLeavesACorpseThatGoes()
	{
		Game.LoadQuiet();
		var enemy = Game.Enemy(Prefabs.cleaver, new Vector3(2, 0, 3));
		var health = enemy.GetComponent<Health>();
		Engine.Step();
		// Damage on the first frames is ignored, so hp stays 100; after 3 s it applies, and 3 s
		// more regenerates to exactly 100 and no further.
		health.ChangeHealth(-50);
		Assert.Equal(100, health.hp);
		Game.Seconds(3);
		health.ChangeHealth(-1.5f);
		Assert.Equal(98.5f, health.hp);
		Game.Seconds(3);
		Assert.Equal(100, health.hp);

		// Exactly the remaining hp; one step destroys the body and leaves a CorpseExplosion where
		// it stood, at z 3.
		health.ChangeHealth(-100);
		Engine.Step();
		Assert.True(enemy == null);
		var corpse = Object.FindObjectsOfType<CorpseExplosion>().Single();
		Assert.Equal(3, corpse.transform.position.z);
		Game.Seconds(0.1f);
		// Within 0.1 s every part has flown over 1 unit from the corpse's centre, and the corpse
		// is gone within 3 s.
		Assert.All(corpse.rigidbodies, part => Assert.True(Vector3.Distance(part.transform.position, corpse.transform.position) > 1));
		Game.Seconds(3);
		Assert.True(corpse == null);
	}

	[Fact]
	public void KillsCountAndTheBestScoreIsKeptOnceBeatenUntilThePlayerDies()
	{
		Game.LoadQuiet();
		// With a stored best of 1 the first kill only ties it, so the best shown stays 1; the
		// second kill beats it and saves 2.
		PlayerPrefs.SetInt("MaxKills", 1);
		var body = Game.Body(Prefabs.cleaver, Vector3.zero, PLAYER);
		var enemies = new[] { 10, 15 }.Select(x => Game.Enemy(Prefabs.shielder, new Vector3(x, 0, 0))).ToArray();
		// Waits out the enemies' first invulnerable seconds before killing them.
		Game.Seconds(3.1f);
		enemies[0].GetComponent<Health>().ChangeHealth(-1000);
		Engine.Step();
		Assert.Equal("Kills: 1", Scenes.kills.text);
		Assert.Equal("Max Kills: 1", Scenes.maxKills.text);
		enemies[1].GetComponent<Health>().ChangeHealth(-1000);
		Engine.Step();
		Assert.Equal("Kills: 2", Scenes.kills.text);
		Assert.Equal("Max Kills: 2", Scenes.maxKills.text);
		Assert.Equal(2, PlayerPrefs.GetInt("MaxKills", 0));
		// The player's death resets the kills shown to 0 but keeps the best.
		body.GetComponent<Health>().ChangeHealth(-1000);
		Engine.Step();
		Assert.Equal("Kills: 0", Scenes.kills.text);
		Assert.Equal("Max Kills: 2", Scenes.maxKills.text);
	}

	[Fact]
	public void PauseStopsTimeResumeRestartsItDeathEndsTheGameRestartAndHomeLoadScenes()
	{
		Game.LoadQuiet();
		var body = Game.Body(Prefabs.cleaver, Vector3.zero, PLAYER);
		var ui = Object.FindObjectsOfType<PauseUI>()[0];
		// Pause stops time, so Time.time does not advance over the next 50 steps.
		ui.Pause();
		var time = Time.time;
		Game.Seconds(1);
		Assert.True(Scenes.pausePanel.activeSelf);
		Assert.Equal(time, Time.time);
		ui.Resume();
		Assert.False(Scenes.pausePanel.activeSelf);
		Game.Seconds(3.1f);
		Assert.True(Time.time > time + 3);

		// Death shows the game-over panel and stops time; Restart loads the scene on the next
		// step, which destroys this PauseUI and restores speed.
		body.GetComponent<Health>().ChangeHealth(-1000);
		Engine.Step();
		Assert.True(Scenes.gameOverPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		ui.Restart();
		Engine.Step();
		Assert.True(ui == null);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("BarrenLand", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.False(Scenes.gameOverPanel.activeSelf);
		// A PauseUI from the reloaded scene; ToHome loads the main menu, which holds one
		// MainMenuUI.
		Object.FindObjectsOfType<PauseUI>()[0].ToHome();
		Engine.Step();
		Assert.Single(Object.FindObjectsOfType<MainMenuUI>());
	}

	[Fact]
	public void TheCameraFollowsThePlayerBodyAndShakesForItsDuration()
	{
		Game.LoadQuiet();
		var body = Game.Body(Prefabs.shooter, new Vector3(3, 0, 4), PLAYER);
		var cameras = Singleton<CameraManager>.I;
		Game.Seconds(0.1f);
		Assert.Same(body.transform, cameras.vCam.Follow);
		Assert.Same(body.transform, cameras.vCam.LookAt);
		// The shake sets the noise to amplitude 1 and frequency 2; both are zero again once 0.6 s
		// passes its 0.5 s.
		cameras.Shake(0.5f, 2);
		var noise = cameras.vCam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
		Assert.Equal((1f, 2f), (noise.m_AmplitudeGain, noise.m_FrequencyGain));
		Game.Seconds(0.6f);
		Assert.Equal((0f, 0f), (noise.m_AmplitudeGain, noise.m_FrequencyGain));
	}

	[Fact]
	public void MutualDeathGoesOnceItsBodyIsGone()
	{
		Game.Load("Empty");
		var body = new GameObject("Body");
		var watcher = new GameObject("Watcher");
		// Ties the watcher to body; it lives while body does and is gone within two steps of
		// body's destruction.
		watcher.AddComponent<MutualDeath>().Set("body", body);
		Engine.Step();
		Assert.True(watcher);
		Object.Destroy(body);
		Engine.Step();
		Engine.Step();
		Assert.True(watcher == null);
	}
}
