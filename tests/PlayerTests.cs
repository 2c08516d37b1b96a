/*
 * Builds Player0 and checks its walk to its marker target0 and its attack mode. It also covers
 * shooting, grenades, hiding, kicking, damage to the shared battery, and upgrades bought with
 * ScreenScript.XP. Player.speed, @event and grenadNum are statics shared with other scripts, so
 * the player's state is read through them. EventFu toggles @event between 0 and 1; at 1 the player
 * stops and turns toward the aim point ShotPn0. Shots, grenades and explosions come from prefabs
 * tagged so that Count can find their copies.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
	/// <summary>Player0 with its marker, its aim point and an enemy far away.</summary>
	static Player MakePlayer()
	{
		// speed is static, so it is zeroed; the ease toward full speed then starts from rest.
		Player.speed = 0;
		Put("target0", 0, 0);
		Put("ShotPn0", 0, 0);
		// The enemy stands about 141 from the origin, out of reach of a kick.
		Put("Enemy", 100, 100, "Enemy");
		var o = new GameObject("Player0");
		o.AddComponent<NavMeshAgent>();
		o.AddComponent<Animator>();
		return Scene.Fill(o.AddComponent<Player>());
	}

	[Fact]
	public void ThePlayerWalksToItsMarkerEasingItsSpeedAndStopsInAttackMode()
	{
		var player = MakePlayer();
		GameObject.Find("target0").transform.position = new Vector3(0, 0, 30);
		// Two seconds toward a marker 30 away: full speed 1 is reached after moving only 0.5 to 2.
		Run(20);
		Assert.Equal(1, Player.speed, 0.01f);
		Assert.InRange(player.transform.position.z, 0.5f, 2);
		player.EventFu();
		Run(1);
		var stopped = player.transform.position;
		// In attack mode speed drops to 0 and the position holds over the next second.
		Run(10);
		Assert.Equal(0, Player.speed);
		Assert.Equal(stopped, player.transform.position);
		player.EventFu();
		Assert.Equal(0, Player.@event);
	}

	[Fact]
	public void TheSpeedUpgradeKeepsFullSpeedCloserToTheMarker()
	{
		var player = MakePlayer();
		GameObject.Find("target0").transform.position = new Vector3(0, 0, 15);
		Run(20);
		// With the marker 15 away speed is about half after 2 s; with SpeedU 1 it is back to full
		// within 1 s.
		Assert.InRange(Player.speed, 0.45f, 0.6f);
		player.SpeedU = 1;
		Run(10);
		Assert.InRange(Player.speed, 1, 1.1f);
	}

	[Fact]
	public void InAttackModeThePlayerTurnsTowardItsAimPoint()
	{
		var player = MakePlayer();
		GameObject.Find("ShotPn0").transform.position = new Vector3(10, 0, 0);
		// BuildP is moved behind the player, to z -10, away from the aim point at x 10.
		player.BuildP.transform.position = new Vector3(0, 0, -10);
		Run(1);
		player.EventFu();
		Run(30);
		Assert.Equal(1, Player.@event);
		// A forward x above 0.9 means the player faces within about 26 degrees of the aim point.
		Assert.True(player.transform.TransformDirection(new Vector3(0, 0, 1)).x > 0.9f);
	}

	[Fact]
	public void HoldingTheMouseInAttackModeFiresShots()
	{
		var player = MakePlayer();
		player.theShot = Prefab("Pellet", "Ammo");
		// Mouse button 0 is held throughout: there are no shots outside attack mode, and there are
		// shots after EventFu.
		Input.mouseButtons.Add(0);
		Run(10);
		Assert.Equal(0, Count("Ammo"));
		player.EventFu();
		Run(10);
		Assert.NotEqual(0, Count("Ammo"));
	}

	static grenada MakeGrenade(GameObject o)
	{
		var grenade = Scene.Fill(o.AddComponent<grenada>());
		grenade.Exp = Prefab("Exp", "Exp");
		return grenade;
	}

	[Fact]
	public void GrenadThrowsAGrenadeThatFliesAndExplodesAfterTwoSeconds()
	{
		var player = MakePlayer();
		// One grenade upgrade and 2.1 s of frames before the throw; after it grenadNum is 0.
		player.GrenadU = 1;
		player.GrenadG = Prefab("Grenade", "Grenade");
		MakeGrenade(player.GrenadG);
		Run(21);
		player.Grenad();
		Run(10);
		Assert.Equal(0, Player.grenadNum);
		var thrown = GameObject.FindGameObjectsWithTag("Grenade");
		// One second after the throw the grenade is past z 5; two seconds more and it has turned
		// into one Exp.
		Assert.True(thrown[0].transform.position.z > 5);
		Run(20);
		Assert.Equal(0, Count("Grenade"));
		Assert.Equal(1, Count("Exp"));
	}

	[Fact]
	public void AGrenadeIgnoresTheFloorAndExplodesOnOtherContact()
	{
		var grenade = MakeGrenade(new GameObject("Grenade"));
		Run(1);
		// Contact with a Flor-tagged object is ignored, and a Wall-tagged one makes it explode and
		// be removed.
		Contact(grenade, "OnCollisionEnter", Put("Floor", 0, 0, "Flor"));
		Run(1);
		Assert.Equal(0, Count("Exp"));
		Contact(grenade, "OnCollisionEnter", Put("Wall", 0, 0, "Wall"));
		Run(1);
		Assert.Equal(1, Count("Exp"));
		Assert.Null(GameObject.Find("Grenade"));
	}

	[Fact]
	public void HideHidesTheBodyForTheHideUpgradesTimeOnceRecharged()
	{
		var player = MakePlayer();
		// 1500 XP buys one hide level.
		ScreenScript.XP = 1500;
		player.UpHide();
		Run(1);
		// Hide right after the purchase has no effect: the body stays shown.
		player.Hide();
		Run(1);
		Assert.True(player.Budy.activeSelf);
		// 100 frames of 1 s each recharge it.
		Run(100, 1);
		player.Hide();
		Run(10);
		// Hidden, the body is off and the Player tag is gone; 5 s later both are back.
		Assert.False(player.Budy.activeSelf);
		Assert.Equal("Untagged", player.gameObject.tag);
		Run(50);
		Assert.True(player.Budy.activeSelf);
		Assert.Equal("Player", player.gameObject.tag);
	}

	[Fact]
	public void AKickHitsAnEnemyOnlyWithinTwoOncePerAttack()
	{
		var player = MakePlayer();
		player.MeleeG = Prefab("Kick", "Kick");
		// With no enemy at all, the kick still recharges.
		GameObject.Find("Enemy").tag = "Untagged";
		player.closest = null;
		ScreenScript.XP = 2000;
		// 2000 XP buys one kick level, and 6 s let it recharge.
		player.Upkick();
		Run(60);
		// An enemy 3 away gets no kick in 0.5 s; moved to 1.5, it gets exactly one.
		var enemy = Put("Near", 0, 3, "Enemy");
		Run(5);
		Assert.Equal(0, Count("Kick"));
		enemy.transform.position = new Vector3(0, 0, 1.5f);
		Run(5);
		Assert.Equal(1, Count("Kick"));
	}

	[Fact]
	public void HitsDrainTheBatteryLessWithTheHealthUpgradeAndAChargeZoneChargesIt()
	{
		var player = MakePlayer();
		Run(1);
		// Each hit takes its amount times the frame's 0.1 s over 100 plus the health upgrade.
		Contact(player, "OnCollisionEnter", Put("Blast", 0, 0, "Exp"));
		// A blast takes 0.5, so its amount is 500 over a divisor of 100; a bullet then takes 0.3,
		// so its amount is 300.
		Assert.Equal(0.5f, ScreenScript.battery, 0.001f);
		Contact(player, "OnCollisionEnter", Put("Bullet", 0, 0, "Ammo"));
		Assert.Equal(0.2f, ScreenScript.battery, 0.001f);
		ScreenScript.battery = 1;
		// With HealthU 100 the divisor becomes 200: 0.25 for the blast and 0.15 for the bullet,
		// 0.4 in all.
		player.HealthU = 100;
		Contact(player, "OnCollisionEnter", Put("Blast", 0, 0, "Exp"));
		Contact(player, "OnCollisionEnter", Put("Bullet", 0, 0, "Ammo"));
		Assert.Equal(0.6f, ScreenScript.battery, 0.001f);
		// One stay in a Charge zone adds 0.01.
		Contact(player, "OnTriggerStay", Put("Charger", 0, 0, "Charge"));
		Assert.Equal(0.61f, ScreenScript.battery, 0.001f);
	}

	[Fact]
	public void EachUpgradeSpendsItsPriceUpToItsCapAndIsRefusedWithTooLittleXP()
	{
		var player = MakePlayer();
		// Each upgrade with its XP price and the number of times it can be bought.
		var upgrades = new (Action buy, int price, int times)[]
		{
			(player.UpSpeed, 1200, 6), (player.UpShot, 1600, 6), (player.UpHealth, 1300, 5),
			(player.UpAmmoDist, 2000, 5), (player.UpRadar, 1000, 3), (player.UpHide, 1500, 6),
			(player.UpBag, 950, 6), (player.UpGrenad, 1000, 6), (player.UpShotDirec, 1250, 6),
			(player.Upkick, 2000, 2), (player.UpAssist, 3000, 4),
		};
		foreach (var (buy, price, times) in upgrades)
		{
			// One XP short of the price: the buy is refused and XP is unchanged.
			ScreenScript.XP = price - 1;
			buy();
			Assert.Equal(price - 1, ScreenScript.XP);
			ScreenScript.XP = 100000;
			// A frame between buys, as between clicks: Player.Update copies the grenades into GrenadU.
			for (int i = 0; i < 10; i++)
			{
				// Ten tries against caps of at most 6, so only the capped number are paid for.
				buy();
				Run(1);
			}
			Assert.Equal(100000 - price * times, ScreenScript.XP);
		}
		// Health reaches 500 from five buys, 100 each; the others end at their caps.
		Assert.Equal(new[] { 6f, 6, 500, 3, 6, 4 }, new[] { player.SpeedU, player.ShotNU, player.HealthU, player.RadarU, player.GrenadU, player.Assist });
	}

	[Fact]
	public void ABoughtGrenadeStaysInHandAndHoldingZLoadsTheSavedGrenades()
	{
		var player = MakePlayer();
		Run(1);
		ScreenScript.XP = 1500;
		player.UpGrenad();
		// 1500 XP less 1000 for one grenade leaves 500, and the grenade is in hand 0.3 s later.
		Run(3);
		Assert.Equal(1, Player.grenadNum);
		Assert.Equal(500, ScreenScript.XP);
		// The key ' GrenadU', with its leading space, holds the saved count that Z loads: 3
		// grenades.
		PlayerPrefs.SetFloat(" GrenadU", 3);
		Input.keys.Add("z");
		Run(1);
		Input.keys.Clear();
		Run(2);
		Assert.Equal(3, Player.grenadNum);
	}

	[Fact]
	public void AWinSavesTheUpgradesAndHoldingZLoadsThem()
	{
		PlayerPrefs.SetInt("XP", 5000);
		var player = MakePlayer();
		var hud = MakeHud();
		hud.Player0 = player.gameObject;
		Run(1);
		player.UpSpeed();
		player.UpRadar();
		// One level each of speed and radar is bought before the win, and one more each after it.
		// Z then restores the saved levels, 1 each.
		ScreenScript.Goal = 1;
		Run(15);
		player.UpSpeed();
		player.UpRadar();
		Assert.Equal(2, player.SpeedU);
		Input.keys.Add("z");
		Run(1);
		Assert.Equal(1, player.SpeedU);
		Assert.Equal(1, player.RadarU);
	}
}
