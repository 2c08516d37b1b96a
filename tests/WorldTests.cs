/*
 * Checks the objects the world runs on: the resource builder and its resources, holders, pellets,
 * health boxes, mission zones that count goals, self-placing target markers, the tutorial marker,
 * camera followers, cover, the placement sensor and voice objects. Contacts are sent through
 * SceneTest.Contact and time passes in 0.1 s frames, so a frame count over ten gives seconds.
 * Statics on ScreenScript and Colliders are set by hand wherever a test reads them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
	/// <summary>A resource builder of that group at (50, 0, 50), each of its prefabs tagged with its name.</summary>
	static ResourceBuilder MakeResourceBuilder(int group)
	{
		var builder = Make<ResourceBuilder>("Builder");
		builder.transform.position = new Vector3(50, 0, 50);
		builder.ResourceN = group;
		// Every public GameObject field gets a prefab tagged with the field's own name, so copies
		// of each kind can be counted by tag.
		foreach (var f in typeof(ResourceBuilder).GetFields().Where(f => f.FieldType == typeof(GameObject)))
			f.SetValue(builder, Prefab(f.Name, f.Name));
		return builder;
	}

	/// <summary>
	/// The twelve resource tags, three tiers for each of four types, used by Spawned and by the
	/// group test.
	/// </summary>
	static readonly string[] Kinds = { "Energy", "Energy2", "Energy3", "Plastic", "Plastic2", "Plastic3", "Wood", "Wood2", "Wood3", "Metal", "Metal2", "Metal3" };

	static GameObject[] Spawned() => Kinds.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();

	[Fact]
	public void TheBuilderSpawnsResourcesAroundItselfInABurstThenEvery30Seconds()
	{
		MakeResourceBuilder(2);
		// Half a second gives the first burst, 3 or 4 resources close to the builder.
		Run(5);
		var burst = Spawned();
		Assert.InRange(burst.Length, 3, 4);
		Assert.All(burst, r => Assert.True(Math.Abs(r.transform.position.x - 50) <= 10 && Math.Abs(r.transform.position.y) <= 10));
		// Thirty seconds more bring at least one further spawn.
		Run(300);
		Assert.True(Spawned().Length > burst.Length);
	}

	[Theory]
	[InlineData(1, "Energy Energy2 Energy3")]
	[InlineData(2, "Energy3 Plastic Plastic2 Plastic3")]
	[InlineData(3, "Plastic3 Wood Wood2 Wood3")]
	[InlineData(4, "Wood3 Metal Metal2 Metal3")]
	public void EachGroupSpawnsItsOwnKindsOfResource(int group, string kinds)
	{
		var builder = MakeResourceBuilder(group);
		// Forty direct AddRec calls must reach each kind of the group. As the rows show, each
		// group also yields the top tier of the group before it.
		for (int i = 0; i < 40; i++) builder.AddRec();
		Assert.Equal(kinds, string.Join(" ", Kinds.Where(k => Count(k) > 0)));
	}

	[Fact]
	public void AResourceCreditsItsTypeMoreWhenPickedUpAndExpires()
	{
		// Both counters start at 0.
		ScreenScript.energy = ScreenScript.Plastic = 0;
		var plastic = Make<ResourceScript>("Plastic");
		// EnOrPlOrWoOrMt selects the type: 1 is energy and 2 plastic, as these cases show.
		plastic.EnOrPlOrWoOrMt = 2;
		var energy = Make<ResourceScript>("Energy");
		energy.EnOrPlOrWoOrMt = 1;
		Run(1);
		// On the first frame each resource adds 1 to its own counter; the player's contact then
		// adds 4 more to plastic, 5 in all.
		Assert.Equal(1, ScreenScript.Plastic);
		Assert.Equal(1, ScreenScript.energy);
		Contact(plastic, "OnCollisionEnter", Put("Player", 0, 0, "Player"));
		Run(1);
		Assert.Equal(5, ScreenScript.Plastic);
		Assert.Null(GameObject.Find("Plastic"));
		// The unpicked energy is still there at 9.7 s and is gone by 10.2 s.
		Run(95);
		Assert.NotNull(GameObject.Find("Energy"));
		Run(5);
		Assert.Null(GameObject.Find("Energy"));
	}

	[Fact]
	public void AHolderLosesAHitPerPelletAndGoesWhenEmptyOrOld()
	{
		var holder = Make<ResoursHolderScript>("Holder");
		// Cont 2 is its hits: the first pellet leaves it, the second removes it.
		holder.Cont = 2;
		var old = Make<ResoursHolderScript>("Old");
		Run(1);
		var pellet = Put("Pellet", 0, 0, "Ammo");
		Contact(holder, "OnCollisionEnter", pellet);
		Run(1);
		Assert.NotNull(GameObject.Find("Holder"));
		Contact(holder, "OnCollisionEnter", pellet);
		Run(1);
		Assert.Null(GameObject.Find("Holder"));
		// A holder left unset draws End from 20 to 39 s; it is still present 0.1 s before End and
		// gone 0.4 s after.
		Assert.InRange(old.End, 20, 39);
		Run(old.End * 10 - 5);
		Assert.NotNull(GameObject.Find("Old"));
		Run(5);
		Assert.Null(GameObject.Find("Old"));
	}

	[Fact]
	public void APelletFliesExpiresAndSpawnsTheResourceOfTheHolderItHits()
	{
		var pellet = Make<TheShotGun>("Pellet");
		pellet.Wood = Scene.Prefab("Chips");
		var flying = Make<TheShotGun>("Flying");
		Run(5);
		// Half a second of flight puts the pellet at z 15, 30 a second.
		Assert.Equal(15, flying.transform.position.z, 0.01f);
		// Hitting a Wood-tagged holder spawns the pellet's Wood prefab, Chips here.
		Contact(pellet, "OnCollisionEnter", Put("Holder", 0, 0, "Wood"));
		Assert.NotNull(GameObject.Find("Chips"));
		// The pellet that hit is gone within 0.2 s, and the one still flying by 1.3 s.
		Run(2);
		Assert.Null(GameObject.Find("Pellet"));
		Run(6);
		Assert.Null(GameObject.Find("Flying"));
	}

	[Fact]
	public void AHealthBoxGivesBatteryOrMoneyToThePlayerOnly()
	{
		var health = Make<healthBox>("Health");
		health.Health = true;
		var money = Make<healthBox>("Money");
		money.money = true;
		ScreenScript.battery = 0.5f;
		ScreenScript.Money = 0;
		Run(1);
		// An enemy's contact changes nothing.
		Contact(health, "OnCollisionEnter", Put("Enemy", 0, 0, "Enemy"));
		Assert.Equal(0.5f, ScreenScript.battery);
		var player = Put("Player", 0, 0, "Player");
		Contact(health, "OnCollisionEnter", player);
		Contact(money, "OnCollisionEnter", player);
		// 3 a second, over this frame's 0.1 s.
		Assert.Equal(0.8f, ScreenScript.battery, 0.001f);
		// The money box adds from 5 to 49, and both boxes are gone one frame later.
		Assert.InRange(ScreenScript.Money, 5, 49);
		Run(1);
		Assert.Null(GameObject.Find("Health"));
		Assert.Null(GameObject.Find("Money"));
	}

	static MissionPosition MakeZone()
	{
		var zone = Make<MissionPosition>("Zone");
		// MoveA1 is the effect left when the zone completes, counted by its tag.
		zone.MoveA1 = Prefab("Effect", "Effect");
		// FillG starts tagged Goal; completion untags it.
		zone.FillG.tag = "Goal";
		return zone;
	}

	/// <summary>The other stands in the zone for that many frames.</summary>
	static void Stay(Component zone, GameObject other, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			// Each frame gets one stay contact before it runs, as the engine reports stays every
			// step.
			Contact(zone, "OnTriggerStay", other);
			Run(1);
		}
	}

	[Fact]
	public void AZoneFillsWhileThePlayerHoldsItClearOfEnemiesThenCompletesAndCountsOneGoal()
	{
		ScreenScript.Goal = 0;
		var zone = MakeZone();
		var player = Put("Player", 0, 0, "Player");
		// With no enemy at all, it fills.
		zone.closest = null;
		// Twenty frames, 2 s, fill to 0.2: 0.1 a second.
		Stay(zone, player, 20);
		Assert.Equal(0.2f, zone.Fill.fillAmount, 0.02f);
		// An enemy 15 away halts the filling and one 25 away doesn't, so the radius that must be
		// clear lies between those.
		var enemy = Put("Enemy", 15, 0, "Enemy");
		Stay(zone, player, 20);
		Assert.Equal(0.2f, zone.Fill.fillAmount, 0.02f);
		enemy.transform.position = new Vector3(25, 0, 0);
		Stay(zone, player, 30);
		Assert.Equal(0.5f, zone.Fill.fillAmount, 0.02f);
		// 0.5 plus 5.5 s at 0.1 a second passes full; Complet shows and Complet2 doesn't.
		Stay(zone, player, 55);
		Assert.True(zone.Complet.activeSelf && !zone.Complet2.activeSelf);
		Assert.Equal("Untagged", zone.FillG.tag);
		// Five seconds later the zone is gone, Goal is 1 and one effect remains.
		Run(50);
		Assert.Null(GameObject.Find("Zone"));
		Assert.Equal(1, ScreenScript.Goal);
		Assert.Equal(1, Count("Effect"));
	}

	[Fact]
	public void AHolderZoneFillsOnlyWhileEnemiesStandInIt()
	{
		var zone = MakeZone();
		// With Holder set, the player's stay doesn't fill it and an enemy's does.
		zone.Holder = true;
		var enemy = Put("Enemy", 0, 0, "Enemy");
		Stay(zone, Put("Player", 0, 0, "Player"), 10);
		Assert.Equal(0, zone.Fill.fillAmount);
		// 100 frames, 10 s, of an enemy standing in it.
		Stay(zone, enemy, 100);
		// 0.005 a second.
		Assert.Equal(0.05f, zone.Fill.fillAmount, 0.002f);
	}

	/// <summary>A target marker under its parent at the origin, carrying a floor that its upward
	/// ray starts inside, so that only its downward ray meets it.</summary>
	static targetShild MakeMarker()
	{
		var marker = Make<targetShild>("target1");
		marker.transform.parent = Put("Parent", 0, 0).transform;
		var floor = Put("Floor", 0, 0, "Flor");
		floor.transform.parent = marker.transform;
		// Floor sits half a unit below and ahead of the marker, radius 0.85.
		floor.transform.localPosition = new Vector3(0, -0.5f, 0.5f);
		floor.AddComponent<Collider>().radius = 0.85f;
		return marker;
	}

	static bool From15To35(Vector3 p)
	{
		// Both axes must lie from 15 to 35 in size, on either side.
		return Math.Abs(p.x) >= 15 && Math.Abs(p.x) <= 35 && Math.Abs(p.z) >= 15 && Math.Abs(p.z) <= 35;
	}

	[Fact]
	public void EachMarkerTakesARandomPlace15To35FromItsParentAndMovesOnItsTimer()
	{
		var markers = new[] { MakeMarker(), MakeMarker() };
		Run(1);
		Assert.All(markers, m => Assert.True(From15To35(m.transform.localPosition)));
		var marker = markers[0];
		var place = marker.transform.localPosition;
		// The place holds through 3 s and has changed by 6 s.
		Run(30);
		Assert.Equal(place, marker.transform.localPosition);
		Run(30);
		Assert.NotEqual(place, marker.transform.localPosition);
		// Twenty direct Place calls must all stay in the band and reach both signs.
		var places = Enumerable.Range(0, 20).Select(i => { marker.Place(); return marker.transform.localPosition; }).ToArray();
		Assert.All(places, p => Assert.True(From15To35(p)));
		Assert.Contains(places, p => p.x < 0);
		Assert.Contains(places, p => p.z > 0);
	}

	[Fact]
	public void AMarkerMovesWhenBlockedOffTheFloorOrOnAnotherTarget()
	{
		var marker = MakeMarker();
		Run(1);
		var place = marker.transform.localPosition;
		// A contact with an object tagged target moves it at once.
		Contact(marker, "OnTriggerStay", Put("target2", 0, 0, "target"));
		Assert.NotEqual(place, marker.transform.localPosition);
		place = marker.transform.localPosition;
		var wall = Put("Wall", 0, 0);
		wall.transform.parent = marker.transform;
		// A wall just above the marker, in its upward ray, makes it move on the next frame.
		wall.transform.localPosition = new Vector3(0, 1, 0.5f);
		wall.AddComponent<Collider>().radius = 0.3f;
		Run(1);
		Assert.NotEqual(place, marker.transform.localPosition);
		// With the wall off, the place settles and then holds.
		wall.SetActive(false);
		Run(1);
		place = marker.transform.localPosition;
		Run(1);
		Assert.Equal(place, marker.transform.localPosition);
		// Without the floor under it, it moves again.
		GameObject.Find("Floor").SetActive(false);
		Run(1);
		Assert.NotEqual(place, marker.transform.localPosition);
	}

	[Fact]
	public void ATutorialMarkerFacesTheCameraAndOnBeingReachedShowsTheNextAndGoes()
	{
		// Main Camera at x 10 and FaceCam at x -10: the marker faces +x with event 0 and -x with
		// event 1.
		Put("Main Camera", 10, 0);
		Put("FaceCam", -10, 0);
		var tuto = Make<TutoPos>("Tuto");
		tuto.HadNext = true;
		tuto.ObjName = "Player";
		Run(1);
		Assert.False(tuto.NextP.activeSelf);
		Assert.True(tuto.transform.TransformDirection(new Vector3(0, 0, 1)).x > 0.99f);
		Player.@event = 1;
		Run(1);
		Assert.True(tuto.transform.TransformDirection(new Vector3(0, 0, 1)).x < -0.99f);
		// An enemy doesn't count as reaching it; Player, the ObjName, does and shows NextP, and
		// 1.1 s later the marker is gone.
		Contact(tuto, "OnTriggerEnter", Put("Enemy", 0, 0, "Enemy"));
		Assert.False(tuto.NextP.activeSelf);
		Contact(tuto, "OnTriggerEnter", Put("Player", 0, 0, "Player"));
		Assert.True(tuto.NextP.activeSelf);
		Run(11);
		Assert.Null(GameObject.Find("Tuto"));
	}

	[Fact]
	public void TheTargetHolderFollowsTarget0AndTheUpperCameraThePlayerOnXAndZ()
	{
		var target = Put("target0", 3, 4);
		var holder = Make<TargetHolderScript>("Holder");
		var cam = Make<UpCam2Script>("UpCam");
		cam.transform.position = new Vector3(0, 30, 0);
		// The camera copies this object's x and z and keeps its own height of 30.
		cam.Player.transform.position = new Vector3(5, 1, 6);
		Run(1);
		Assert.Equal(target.transform.position, holder.transform.position);
		Assert.Equal(new Vector3(5, 30, 6), cam.transform.position);
	}

	[Fact]
	public void CoverLosesItsTag3SecondsIntoContactAndGetsItBack3SecondsAfter()
	{
		var cover = Make<CovertScript>("Cover");
		cover.gameObject.tag = "Cover";
		var soldier = Put("Soldier", 0, 0, "Enemy");
		// Contact every frame: still tagged after 2.6 s and untagged by 3.5 s.
		for (int i = 0; i < 35; i++)
		{
			Contact(cover, "OnCollisionStay", soldier);
			Run(1);
			if (i == 25) Assert.Equal("Cover", cover.gameObject.tag);
		}
		Assert.Equal("Untagged", cover.gameObject.tag);
		// After the exit it stays untagged through 2.5 s and is tagged Cover again by 3.5 s.
		Contact(cover, "OnCollisionExit", soldier);
		Run(25);
		Assert.Equal("Untagged", cover.gameObject.tag);
		Run(10);
		Assert.Equal("Cover", cover.gameObject.tag);
	}

	[Fact]
	public void ThePlacementSensorSetsAndClearsTheTouchFlagIgnoringFriendsAndThePlayer()
	{
		var sensor = Make<Colliders>("Sensor");
		var rock = Put("Rock", 0, 0, "Rock");
		var player = Put("Player", 0, 0, "Player");
		Colliders.touch = false;
		// Friends and the Player are ignored both ways; only the rock's own exit clears the flag,
		// and a stay sets it again.
		Contact(sensor, "OnCollisionEnter", Put("Mate", 0, 0, "friend"));
		Contact(sensor, "OnTriggerStay", player);
		Assert.False(Colliders.touch);
		Contact(sensor, "OnCollisionEnter", rock);
		Assert.True(Colliders.touch);
		Contact(sensor, "OnTriggerExit", player);
		Assert.True(Colliders.touch);
		Contact(sensor, "OnTriggerExit", rock);
		Assert.False(Colliders.touch);
		Contact(sensor, "OnTriggerStay", rock);
		Assert.True(Colliders.touch);
	}

	[Fact]
	public void AVoiceObjectRemovesItselfAfterItsTime()
	{
		var voice = Make<VoicePlayer>("Voice");
		// time is in seconds: present at 1.5 s, gone by 2.5 s.
		voice.time = 2;
		Run(15);
		Assert.NotNull(GameObject.Find("Voice"));
		Run(10);
		Assert.Null(GameObject.Find("Voice"));
	}
}
