/*
 * Tests the building side against ScreenScript's static fields. BuildingScript's eleven Build
 * methods spend the energy, plastic, wood and metal held there and copy a building prefab to one
 * of two markers, and placed buildings answer the messages R, F, Rot, Build and Remov. The
 * resources and the OnBuild, BuldTime and skills flags are static, so each test sets what it
 * reads. Objects start blank: Scene.Fill gives every still empty object field a new blank object,
 * and prefabs tagged Placed let Count and FindGameObjectsWithTag see what a build put in the
 * scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildingTests : SceneTest
{
	/// <summary>The build panel with its two markers and eleven building prefabs.</summary>
	static BuildingScript MakeBuilder()
	{
		var builder = new GameObject("Builder").AddComponent<BuildingScript>();
		builder.gameObject.AddComponent<AudioSource>();
		// Each field whose name starts with Building gets a prefab named after the field and
		// tagged Placed.
		foreach (var f in typeof(BuildingScript).GetFields().Where(f => f.Name.StartsWith("Building")))
			f.SetValue(builder, Prefab(f.Name, "Placed"));
		// Fill comes after the prefabs because it only fills fields that are still empty, so here
		// it gives just the two markers, BuildP and BuildP2, blank objects.
		Scene.Fill(builder);
		// The markers sit at different x, so a placed building's x tells which marker a build
		// used.
		builder.BuildP.transform.position = new Vector3(1, 0, 0);
		builder.BuildP2.transform.position = new Vector3(2, 0, 0);
		return builder;
	}

	/// <summary>
	/// Sets the four static resources and runs a frame before the caller's Build call.
	/// </summary>
	static void SetResources(int energy, int plastic, int wood, int metal)
	{
		ScreenScript.energy = energy;
		ScreenScript.Plastic = plastic;
		ScreenScript.Wood = wood;
		ScreenScript.Metal = metal;
		Run(1);
	}

	/// <summary>
	/// Uses the same order SetResources takes, so whole arrays can be compared.
	/// </summary>
	static int[] Resources() => new[] { ScreenScript.energy, ScreenScript.Plastic, ScreenScript.Wood, ScreenScript.Metal };

	[Fact]
	public void Build1SpendsItsPriceAndPlacesItsBuildingAtTheMarkerOrNothingWhenShort()
	{
		var builder = MakeBuilder();
		// Metal is one short of the 10 that Build1 costs.
		SetResources(15, 0, 0, 9);
		builder.Build1();
		// The build sound plays even though the build fails.
		Assert.True(builder.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0, Count("Placed"));
		Assert.Equal(new[] { 15, 0, 0, 9 }, Resources());
		SetResources(15, 0, 0, 10);
		// Both flags are raised here so the test can see a successful build clear them.
		ScreenScript.OnBuild = BuildingScript.BuldTime = true;
		builder.Build1();
		Assert.Equal(new Vector3(1, 0, 0), GameObject.FindGameObjectsWithTag("Placed").Single().transform.position);
		Assert.Equal(new[] { 0, 0, 0, 0 }, Resources());
		Assert.False(ScreenScript.OnBuild || BuildingScript.BuldTime);
	}

	[Fact]
	public void EachBuildSpendsExactlyItsPriceAndPlacesNothingWhenShort()
	{
		var builder = MakeBuilder();
		// Each row holds a build method, its price in energy, plastic, wood and metal, and where
		// its building lands; x 1 is the first marker and x 2 the second.
		var builds = new (Action build, int energy, int plastic, int wood, int metal, float x, float z)[]
		{
			(builder.Build1, 15, 0, 0, 10, 1, 0), (builder.Build2, 95, 80, 0, 0, 1, 0), (builder.Build3, 30, 0, 10, 0, 1, 0),
			(builder.Build4, 50, 0, 20, 0, 1, 0), (builder.Build5, 10, 0, 0, 10, 1, 0), (builder.Build6, 15, 10, 0, 0, 2, 0),
			(builder.Build7, 10, 10, 0, 0, 2, 0), (builder.Build8, 15, 40, 0, 0, 2, 0), (builder.Build9, 60, 50, 0, 0, 2, 1),
			(builder.Build10, 20, 0, 0, 20, 1, 0), (builder.Build11, 65, 0, 0, 85, 2, 0),
		};
		foreach (var (build, energy, plastic, wood, metal, x, z) in builds)
		{
			var placed = Count("Placed");
			// One energy short, with every other resource enough: nothing is placed and nothing is
			// spent.
			SetResources(energy - 1, plastic, wood, metal);
			build();
			Assert.Equal(placed, Count("Placed"));
			Assert.Equal(new[] { energy - 1, plastic, wood, metal }, Resources());
			// One energy over: exactly 1 energy and nothing else must remain; for example, Build2
			// takes 96 energy and 80 plastic down to 1 and 0.
			SetResources(energy + 1, plastic, wood, metal);
			build();
			Assert.Equal(new[] { 1, 0, 0, 0 }, Resources());
			// Last is the newest, because FindGameObjectsWithTag keeps the scene's order of
			// creation.
			Assert.Equal(new Vector3(x, 0, z), GameObject.FindGameObjectsWithTag("Placed").Last().transform.position);
		}
	}

	/// <summary>A placed building moves 0.2 and turns 5 degrees a step, completes 0.2 s after Build
	/// with its overlay hidden, and goes 0.2 s after Remov.</summary>
	static void CheckPlaced<T>() where T : MonoBehaviour, new()
	{
		// Cleared first, because one test checks five types in turn and Find must meet only this
		// building.
		Scene.Clear();
		var o = new GameObject("Placed");
		o.AddComponent<AudioSource>();
		var building = Scene.Fill(o.AddComponent<T>());
		// The tower aims at enemies every frame; with none about, it is built all the same.
		if (building is tower aiming) aiming.closest = null;
		Run(1);
		o.SendMessage("R");
		// R moves the building 0.2 along x.
		Assert.Equal(0.2f, o.transform.position.x, 0.001f);
		o.SendMessage("F");
		// F moves it a further 0.2 from there.
		Assert.Equal(0.2f, Vector3.Distance(o.transform.position, new Vector3(0.2f, 0, 0)), 0.001f);
		o.SendMessage("Rot");
		// A w of cos 2.5° is a 5° turn, because a quaternion holds half its angle.
		Assert.Equal((float)Math.Cos(2.5 * Math.PI / 180), o.transform.rotation.w, 0.0001f);
		o.SendMessage("Build");
		Run(6);
		// Each type has its own public convest field, read here by reflection.
		Assert.False(((GameObject)typeof(T).GetField("convest").GetValue(building)).activeSelf);
		// On completion the sound plays for every type but tower.
		Assert.Equal(typeof(T) != typeof(tower), o.GetComponent<AudioSource>().isPlaying);
		o.SendMessage("Remov");
		// One frame after Remov the building remains; three frames more and it is gone.
		Run(1);
		Assert.NotNull(GameObject.Find("Placed"));
		Run(3);
		Assert.Null(GameObject.Find("Placed"));
	}

	[Fact]
	public void APlacedBuildingMovesAndTurnsInStepsCompletesAfterBuildAndGoesOnRemov()
	{
		CheckPlaced<Building1>();
		CheckPlaced<Building2>();
		CheckPlaced<building3>();
		CheckPlaced<Building4>();
		CheckPlaced<tower>();
	}

	[Fact]
	public void Building2ShowsItsExtraPartsOnceCompletedWhenPlacementModeReturns()
	{
		var o = new GameObject("Building2");
		o.AddComponent<AudioSource>();
		var building = Scene.Fill(o.AddComponent<Building2>());
		Run(1);
		Assert.False(building.convest1.activeSelf || building.convest2.activeSelf);
		// BuldTime is set with no Build message sent, yet the extra parts appear and the overlay
		// is hidden.
		BuildingScript.BuldTime = true;
		Run(6);
		Assert.True(building.convest1.activeSelf && building.convest2.activeSelf);
		Assert.False(building.convest.activeSelf);
	}

	[Fact]
	public void SkillsTogglesTheSkillsOnAndOff()
	{
		var building = Make<building3>("Building3");
		// Each call flips ScreenScript.skills, which starts off in this test.
		building.Skills();
		Assert.True(ScreenScript.skills);
		building.Skills();
		Assert.False(ScreenScript.skills);
	}
}
