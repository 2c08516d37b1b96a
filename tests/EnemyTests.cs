/*
 * Plays each enemy script for some frames and checks what it did: whether it saw the player, where
 * its NavMeshAgent took it, what it spawned, and what its death added to the static
 * ScreenScript.XP and Goal. Sight goes through the stub's Physics.Raycast, which only meets
 * objects carrying a Collider, so PutPlayer gives the player a wide one. Damage comes from passing
 * Contact an OnCollisionEnter with a new object whose tag names the hit: Ammo for a bullet, Exp
 * for an explosion, or the player itself. Loot, shots and explosions are prefabs tagged Loot, Shot
 * and Exp, so Count shows how many copies the scripts made.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
	/// <summary>The player, with a body that the enemies' rays can see.</summary>
	static GameObject PutPlayer(float x, float z)
	{
		var player = Put("Player", x, z, "Player");
		// Radius 2 lets a ray that passes up to 2 from the player's centre still meet it.
		player.AddComponent<Collider>().radius = 2;
		return player;
	}

	/// <summary>An enemy script on a new enemy object that walks, looking ahead along z.</summary>
	static T MakeEnemy<T>(string name, float x, float z) where T : MonoBehaviour, new()
	{
		var o = Put(name, x, z, "Enemy");
		o.AddComponent<NavMeshAgent>();
		o.AddComponent<Animator>();
		return Scene.Fill(o.AddComponent<T>());
	}

	static EnemySoldat MakeSoldier(float x, float z)
	{
		var soldier = MakeEnemy<EnemySoldat>("Soldier", x, z);
		// These give the ranges the test names use: spotting within 15 and shooting within 10.
		soldier.DetectDistance = 15;
		soldier.MaxEngl = 10;
		// These replace the blanks Fill gave the loot and shot fields, so what the soldier copies
		// carries a tag that Count can find.
		soldier.Plastic = Prefab("Plastic", "Loot");
		soldier.MoneyGM = Prefab("Money", "Loot");
		soldier.theShot = Prefab("Shot", "Shot");
		return soldier;
	}

	[Fact]
	public void ASoldierSpotsThePlayerAndShootsWithin10RaisingTheAlarm()
	{
		// Six away, inside both the spotting and the shooting range.
		var player = PutPlayer(0, 6);
		var soldier = MakeSoldier(0, 0);
		// With this fire rate the 0.1 s frames meet the soldier's firing window.
		soldier.GunShut = 1;
		Run(30);
		Assert.True(soldier.GetComponent<Animator>().GetBool("Atract"));
		Assert.True(ScreenScript.engage);
		Assert.Equal(player.transform.position, ScreenScript.EngagePos);
		Assert.NotEqual(0, Count("Shot"));
	}

	[Fact]
	public void ASoldierGoesToTheNearestCover()
	{
		// The player is about 141 away, far past the soldier's 15, so it does not draw the
		// soldier.
		Put("Player", 100, 100, "Player");
		// The covers are 6 and 20 from the soldier, which must end within 1 of the nearer.
		Put("Cover", 10, 6, "Cover");
		Put("Cover", 10, -20, "Cover");
		var soldier = MakeSoldier(10, 0);
		Run(50);
		Assert.True(Vector3.Distance(soldier.transform.position, new Vector3(10, 0, 6)) < 1);
	}

	[Fact]
	public void AnAlarmWithin30SendsASoldierAfterThePlayer()
	{
		// 25 away is beyond the soldier's sight, so only the alarm can move it.
		Put("Player", 0, 25, "Player");
		var soldier = MakeSoldier(0, 0);
		Run(1);
		// The alarm is raised by hand after the first frame, at 20 from the soldier, inside the 30
		// the test name gives.
		ScreenScript.engage = true;
		ScreenScript.EngagePos = new Vector3(0, 0, 20);
		Run(20);
		Assert.True(soldier.transform.position.z > 2);
	}

	[Fact]
	public void ABulletTakesOneFromASoldierAndAnExplosionKillsIt()
	{
		// No player at all.
		var soldier = MakeSoldier(0, 0);
		soldier.closest = null;
		// Health 1 to 5.
		soldier.power = -5;
		Run(1);
		Contact(soldier, "OnCollisionEnter", Put("Bullet", 0, 0, "Ammo"));
		Assert.True(soldier.GetComponent<Animator>().GetBool("isHit"));
		Run(1);
		Assert.False(soldier.GetComponent<Animator>().GetBool("isDead"));
		// Five bullets in all exceed the highest health of 5, so the soldier dies whatever it
		// drew.
		for (int i = 0; i < 4; i++) Contact(soldier, "OnCollisionEnter", Put("Bullet", 0, 0, "Ammo"));
		Run(1);
		Assert.True(soldier.GetComponent<Animator>().GetBool("isDead"));
		var tough = MakeSoldier(5, 0);
		// A higher power than the first soldier, so the kill by one explosion does not rest on low
		// health.
		tough.power = 10;
		Run(1);
		Contact(tough, "OnCollisionEnter", Put("Blast", 0, 0, "Exp"));
		Run(1);
		Assert.True(tough.GetComponent<Animator>().GetBool("isDead"));
	}

	[Fact]
	public void AKilledSoldierDropsLootOnceCountsTowardTheGoalAndGoesAway()
	{
		Put("Player", 100, 100, "Player");
		var soldier = MakeSoldier(0, 0);
		// TargetEn makes this soldier count toward the mission goal, which goes from 0 to 1.
		soldier.TargetEn = true;
		ScreenScript.Goal = 0;
		Run(1);
		Contact(soldier, "OnCollisionEnter", Put("Blast", 0, 0, "Exp"));
		// After 20 frames the body is still there with its loot dropped; after 20 more it has gone
		// with no further loot, so loot drops once.
		Run(20);
		Assert.NotNull(GameObject.Find("Soldier"));
		// RandAdd is the soldier's own draw: 2 gives two pieces of loot, any other value one.
		Assert.Equal(soldier.RandAdd == 2 ? 2 : 1, Count("Loot"));
		Run(20);
		Assert.Null(GameObject.Find("Soldier"));
		Assert.Equal(soldier.RandAdd == 2 ? 2 : 1, Count("Loot"));
		Assert.Equal(1, ScreenScript.Goal);
		Assert.Equal(100, ScreenScript.XP);
	}

	[Fact]
	public void EachSoldierKilledGivesItsHundredXPOnce()
	{
		Put("Player", 100, 100, "Player");
		var first = MakeSoldier(0, 0);
		var second = MakeSoldier(50, 0);
		Run(1);
		Contact(first, "OnCollisionEnter", Put("Blast", 0, 0, "Exp"));
		// These frames let the first soldier die and leave before the second is hit; 200 XP is two
		// kills at 100 each, none counted twice.
		Run(40);
		Contact(second, "OnCollisionEnter", Put("Blast", 0, 0, "Exp"));
		Run(40);
		Assert.Equal(200, ScreenScript.XP);
	}

	static EnemyBall MakeBall(float x, float z)
	{
		var ball = MakeEnemy<EnemyBall>("Ball", x, z);
		ball.DetectDistance = 15;
		ball.MaxEngl = 10;
		ball.Energy = Prefab("Energy", "Loot");
		ball.Plastic = Prefab("Plastic", "Loot");
		ball.theShot = Prefab("Shot", "Shot");
		return ball;
	}

	[Fact]
	public void ABallSpotsThePlayerFollowsItAndShootsWithin10()
	{
		// 13 away is seen within 15 but outside the shooting range, so the ball has to close in.
		PutPlayer(0, 13);
		var ball = MakeBall(0, 0);
		Run(40);
		// A z from 2 to 5 means the ball stopped 8 to 11 short of the player.
		Assert.InRange(ball.transform.position.z, 2, 5);
		Assert.NotEqual(0, Count("Shot"));
	}

	[Fact]
	public void AnUnalertedBallGoesHomeAndLooksAround()
	{
		// No player at all.
		var ball = MakeBall(0, 0);
		ball.closest = null;
		Run(1);
		// Moved after its first frame, so home is where it started, 5 away.
		ball.transform.position = new Vector3(5, 0, 0);
		Run(10);
		Assert.True(Vector3.Distance(ball.transform.position, new Vector3(0, 0, 0)) < 0.5f);
		var facing = ball.transform.rotation;
		// Back home and unalerted, it turns to look around within 90 more frames.
		Run(90);
		Assert.NotEqual(facing, ball.transform.rotation);
	}

	[Fact]
	public void ABallTakesThreeFromAnExplosionAndOneFromABulletAndDyingDropsLootAndGives60XP()
	{
		Put("Player", 100, 100, "Player");
		var ball = MakeBall(0, 0);
		Run(1);
		// Health 4 to 8.
		for (int i = 0; i < 3; i++) Contact(ball, "OnCollisionEnter", Put("Bullet", 0, 0, "Ammo"));
		Run(1);
		Assert.NotNull(GameObject.Find("Ball"));
		// Three bullets at one each leave it alive; two explosions at three each bring the total
		// to 9, past the highest health of 8.
		for (int i = 0; i < 2; i++) Contact(ball, "OnCollisionEnter", Put("Blast", 0, 0, "Exp"));
		Run(1);
		Assert.Null(GameObject.Find("Ball"));
		// Its death copies five pieces from the Energy and Plastic prefabs and adds 60 XP.
		Assert.Equal(5, Count("Loot"));
		Assert.Equal(60, ScreenScript.XP);
	}

	[Fact]
	public void EachEnemySeesThePlayerOnAnyRayOfItsSweep()
	{
		var soldier = MakeSoldier(0, 0);
		// The enemies stand 100 apart, so each player is within 15 of its own enemy only.
		var ball = MakeBall(100, 0);
		var bot = MakeBot("Bot", 200, 0);
		// Each player stands 12 away, 39 degrees to the left: only the wide rays of the sweep reach
		// it, not the last ray.
		foreach (var x in new[] { 0, 100, 200 }) PutPlayer(x - 7.5f, 9.36f);
		Run(10);
		Assert.True(soldier.GetComponent<Animator>().GetBool("Atract"));
		// The ball and the bot moving toward negative x shows they went after their player.
		Assert.True(ball.transform.position.x < 99.5f);
		Assert.True(bot.transform.position.x < 199.5f);
	}

	static EnemyBot MakeBot(string name, float x, float z)
	{
		var bot = MakeEnemy<EnemyBot>(name, x, z);
		bot.DetectDistance = 15;
		bot.MaxEngl = 10;
		// Fill gave But and Ball blank objects with no components, so the test adds the Animator
		// and Renderer; the Renderer's colour is what the chase test reads.
		bot.But.AddComponent<Animator>();
		bot.Ball.AddComponent<Renderer>();
		bot.Exp = Prefab("Blast", "Exp");
		return bot;
	}

	[Fact]
	public void AnAttackingBotChasesBlinkingFasterAndTouchingThePlayerBlowsItUp()
	{
		// 20 away is past the detect distance of 15, so only Attaker makes this bot chase.
		var player = Put("Player", 0, 20, "Player");
		var idle = MakeBot("Idle", 50, 0);
		var bot = MakeBot("Attacker", 0, 0);
		bot.Attaker = true;
		Run(4);
		// The attacker's ball shows red while the idle bot's stays white.
		Assert.Equal(Color.red, bot.Ball.GetComponent<Renderer>().material.color);
		Assert.Equal(Color.white, idle.Ball.GetComponent<Renderer>().material.color);
		Assert.True(bot.transform.position.z > 1);
		// Touching the player makes the bot leave and copy one Exp, and XP stays 0.
		Contact(bot, "OnCollisionEnter", player);
		Run(1);
		Assert.Null(GameObject.Find("Attacker"));
		Assert.Equal(1, Count("Exp"));
		Assert.Equal(0, ScreenScript.XP);
	}

	[Fact]
	public void AnAlertedBotBlowsUpAfterFiveSecondsOfChasingGiving20XP()
	{
		// Eight away is within sight, so the bot chases; it must still be there after 40 frames
		// and gone by 70.
		PutPlayer(0, 8);
		MakeBot("Bot", 0, 0);
		Run(40);
		Assert.NotNull(GameObject.Find("Bot"));
		Run(30);
		Assert.Null(GameObject.Find("Bot"));
		Assert.Equal(1, Count("Exp"));
		Assert.Equal(20, ScreenScript.XP);
	}

	[Fact]
	public void ABotTakesTwoFromAnExplosionAndOneFromABullet()
	{
		Put("Player", 100, 100, "Player");
		var bot = MakeBot("Bot", 0, 0);
		Run(1);
		// Two explosions at two each leave the bot alive, and one bullet more, for a total of 5,
		// kills it.
		for (int i = 0; i < 2; i++) Contact(bot, "OnCollisionEnter", Put("Blast", 0, 0, "Exp"));
		Run(1);
		Assert.NotNull(GameObject.Find("Bot"));
		Contact(bot, "OnCollisionEnter", Put("Bullet", 0, 0, "Ammo"));
		Run(1);
		Assert.Null(GameObject.Find("Bot"));
		Assert.Equal(20, ScreenScript.XP);
	}

	[Fact]
	public void TheCannonTurnsToThePlayerWithin15AndFiresWhenItsRaySeesIt()
	{
		var cannon = Make<EnemyCanon>("Cannon");
		cannon.theShot = Prefab("Shot", "Shot");
		// 20 away is past the cannon's 15, so its barrel keeps facing +z.
		var player = PutPlayer(-20, 0);
		Run(10);
		Assert.Equal(new Vector3(0, 0, 1), cannon.ball.transform.TransformDirection(new Vector3(0, 0, 1)));
		// At 10 along +x the player is in range, so the barrel turns to it and fires.
		player.transform.position = new Vector3(10, 0, 0);
		Run(20);
		Assert.True(cannon.ball.transform.TransformDirection(new Vector3(0, 0, 1)).x > 0.9f);
		Assert.NotEqual(0, Count("Shot"));
		// A wall in between hides the player, and the cannon holds its fire.
		Put("Wall", 5, 0).AddComponent<Collider>().radius = 1;
		var shots = Count("Shot");
		Run(20);
		// The wall's sphere starts 4 along the ray and the player's 8, so Raycast, which keeps the
		// nearest, reports the wall.
		Assert.Equal(shots, Count("Shot"));
	}

	[Fact]
	public void TheTowerTurnsToTheNearestEnemyAndFiresWhenItsRaySeesIt()
	{
		var tower = Make<tower>("Tower");
		tower.theShot = Prefab("Shot", "Shot");
		// Far, 40 away, has no Collider; Near, 10 to the left, carries one so the tower's ray can
		// see it.
		Put("Far", 0, 40, "Enemy");
		Put("Near", -10, 0, "Enemy").AddComponent<Collider>().radius = 1;
		Run(20);
		// The barrel's forward has turned toward negative x, at Near.
		Assert.True(tower.ball.transform.TransformDirection(new Vector3(0, 0, 1)).x < -0.9f);
		Assert.NotEqual(0, Count("Shot"));
	}

	[Fact]
	public void TheBaseSpawnsSevenToTenSoldiersOneEvery10Seconds()
	{
		var enemyBase = Make<EnemyBase>("Base");
		enemyBase.Soldat = Prefab("Soldat", "Spawned");
		// No soldier appears in the first 95 frames, and one appears by 105.
		Run(95);
		Assert.Equal(0, Count("Spawned"));
		Run(10);
		Assert.Equal(1, Count("Spawned"));
		Run(150, 1);
		Assert.InRange(enemyBase.SoldatNum, 7, 10);
		// The count matches SoldatNum, drawn from 7 to 10, so spawning stops there.
		Assert.Equal(enemyBase.SoldatNum, Count("Spawned"));
	}

	[Fact]
	public void TheBurnerSpawnsWhileAIsHeldAndNoPlayer4Exists()
	{
		var burner = Make<soldatBurner>("Burner");
		burner.theprefab = Prefab("Soldat", "Spawned");
		Run(3);
		Assert.Equal(0, Count("Spawned"));
		Input.keys.Add("a");
		Run(3);
		// Holding a spawns one copy a frame: three in three frames.
		Assert.Equal(3, Count("Spawned"));
		// Once an object named Player4 exists, no more are spawned, though a is still held.
		Put("Player4", 0, 0);
		Run(3);
		Assert.Equal(3, Count("Spawned"));
	}
}
