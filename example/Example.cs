// Plays the engine's part, with the stand-in in stubs/, for one run of the game: the intro, the menu
// and its map, a mission won against one soldier, and back to the menu. At each step it prints what
// the screen shows. It builds each scene from the game's own scripts, as the scene would set them,
// with blank objects where the scene would hold art or a panel.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static class Example
{
	static string scene;
	static Func<string> screen;
	static GameObject soldier;
	static MapMission map;
	static readonly HashSet<GameObject> landed = new HashSet<GameObject>();

	static void Main()
	{
		Load("Intro");
		Show("the intro turns");
		RunUntilAsked();

		var menu = Load((string)Application.requested);
		Show("the main menu");
		menu.start();
		Frame();
		Show("the map button: the map with point 1");
		map.Play();
		Frame();
		Show("Play on point 1: the countdown and the tutorial");
		RunUntilAsked();

		Load((string)Application.requested);
		var player = GameObject.Find("Player0").GetComponent<Player>();
		var hud = GameObject.Find("HUD").GetComponent<ScreenScript>();
		Show("the mission starts");
		player.EventFu();
		Input.mouseButtons.Add(0);
		while (!hud.VictoryI.activeSelf) Frame();
		Input.mouseButtons.Clear();
		Frame();
		Show("attack mode, the mouse held, the soldier shot down: victory");
		hud.Continu();

		Load((string)Application.requested);
		Show("Continue: the menu with the XP and money the win added");
	}

	static void Frame()
	{
		Scene.Frame(0.1f);
		// The contacts: a pellet that reaches the soldier hits it.
		foreach (var pellet in GameObject.FindGameObjectsWithTag("Ammo"))
		{
			if (soldier == null || landed.Contains(pellet) || Vector3.Distance(pellet.transform.position, soldier.transform.position) > 1)
				continue;
			landed.Add(pellet);
			soldier.SendMessage("OnCollisionEnter", new Collision(pellet));
			pellet.SendMessage("OnCollisionEnter", new Collision(soldier));
		}
	}

	static void RunUntilAsked()
	{
		while (Application.requested == null) Frame();
	}

	static void Show(string step)
	{
		Console.WriteLine($"[{scene}] {step}\n    {screen()}");
	}

	static string Shown(params GameObject[] panels)
	{
		return "shown: " + string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name));
	}

	/// <summary>Clears the scene, builds the one asked for and runs its first frame; returns the menu's
	/// script where it has one.</summary>
	static MainMenuscript Load(string name)
	{
		var menu = Build(name);
		Frame();
		return menu;
	}

	static MainMenuscript Build(string name)
	{
		Scene.Clear();
		scene = Application.loadedLevelName = name;
		Application.requested = null;
		soldier = null;
		if (name == "Intro")
		{
			var intro = new GameObject("Intro").AddComponent<into>();
			intro.EndTime = 3;
			screen = () => $"turned to y = {intro.transform.rotation.y:0.00}";
			return null;
		}
		if (name.StartsWith("MainMenu"))
		{
			var menu = Scene.Fill(new GameObject("Menu").AddComponent<MainMenuscript>());
			menu.Menu2 = name == "MainMenu2";
			var point = new GameObject("MapPoint1");
			point.transform.parent = menu.Map.transform;
			map = Scene.Fill(point.AddComponent<MapMission>());
			map.ThisPoint = 1;
			map.MissionN = 3;
			screen = () => $"{Shown(menu.MainMenu, menu.MenuG, menu.UpgradeG, menu.Map, menu.Tuto, menu.BG)}; "
				+ $"XP {menu.XP.text}, money {menu.MyMoney.text}, level {menu.LV.fillAmount:0.0}"
				+ (menu.Map.activeSelf ? $", map progress {map.MissLevel.fillAmount:0.00}, countdown {map.Timer:0.0} s" : "");
			return menu;
		}
		// Mission0: the HUD, Player0 with its marker, aim point and pellets, and one soldier to defeat.
		new GameObject("target0");
		new GameObject("ShotPn0").transform.position = new Vector3(0, 0, 10);
		var body = new GameObject("Player0") { tag = "Player" };
		body.AddComponent<NavMeshAgent>();
		body.AddComponent<Animator>();
		var player = Scene.Fill(body.AddComponent<Player>());
		player.Gun.transform.parent = body.transform;
		player.Gun.transform.localPosition = new Vector3(0, 0, 0.5f);
		player.theShot = Scene.Prefab("Pellet");
		player.theShot.tag = "Ammo";
		player.theShot.AddComponent<TheShotGun>();

		soldier = new GameObject("Soldier") { tag = "Enemy" };
		soldier.transform.position = new Vector3(0, 0, 8);
		soldier.AddComponent<NavMeshAgent>();
		soldier.AddComponent<Animator>();
		var enemy = Scene.Fill(soldier.AddComponent<EnemySoldat>());
		enemy.TargetEn = true;
		enemy.theShot = Scene.Prefab("EnemyShot");

		var hud = new GameObject("HUD").AddComponent<ScreenScript>();
		hud.Player0 = body;
		Scene.Fill(hud);
		hud.Subject = "Defeat the soldier";
		hud.MissionGoal = 1;
		hud.ThisPoint = 1;
		screen = () => $"{Shown(hud.Controle, hud.MoveB, hud.AttkB, hud.VictoryI, hud.Lossing)}; "
			+ $"subject \"{hud.Subj.text}\", battery {hud.batteryVol.fillAmount:0.00}, {hud.XPT.text}, "
			+ $"money {hud.MoneyT.text}, grenades {hud.GrenadT.text}, reward {hud.AdMoney.text} {hud.AdXPRUI.text}";
		return null;
	}
}
