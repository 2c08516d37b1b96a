/*
 * Drives the intro, the main menu and the map points frame by frame, at 0.1 s a frame, and checks
 * three things: what they show, what they save in PlayerPrefs and which scene they ask Application
 * for. PlayerPrefs and fields are set before the first Run, the frame on which the checked values
 * are first expected. Button methods are then called directly, as clicks would call them.
 * MakePoint builds map point 1 with a given saved progress and mission count.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void IntroTurnsAndAfterEndTimeAsksForTheMainMenu()
	{
		var intro = Make<into>("Intro");
		intro.EndTime = 2;
		// Ten frames make 1 s, short of EndTime 2, so no scene has been asked for yet.
		Run(10);
		Assert.Null(Application.requested);
		// 80 degrees a second about y: after 1 s the rotation's y is sin(40 degrees).
		Assert.Equal(0.643f, intro.transform.rotation.y, 0.01f);
		// Eleven more frames bring the total to 2.1 s, past EndTime.
		Run(11);
		Assert.Equal("MainMenu", Application.requested);
	}

	[Fact]
	public void MenuStartShowsTheSavesAndEachButtonShowsOnePanel()
	{
		PlayerPrefs.SetInt("XP", 120);
		PlayerPrefs.SetInt("Money", 45);
		PlayerPrefs.SetInt("LV", 4);
		var menu = Make<MainMenuscript>("Menu");
		// The four panels compared after each button call; each call must leave exactly one of
		// them active.
		var panels = new[] { menu.MainMenu, menu.MenuG, menu.UpgradeG, menu.Map };
		Run(1);
		Assert.Equal("120", menu.XP.text);
		Assert.Equal("45$", menu.MyMoney.text);
		// XP 120 shows as plain text, Money 45 with a dollar sign, and LV 4 as a fill of 0.4.
		Assert.Equal(0.4f, menu.LV.fillAmount, 0.001f);
		Assert.Equal(new[] { menu.MainMenu }, panels.Where(p => p.activeSelf));
		menu.Play();
		Assert.Equal(new[] { menu.MenuG }, panels.Where(p => p.activeSelf));
		menu.Upgrade();
		Assert.Equal(new[] { menu.UpgradeG }, panels.Where(p => p.activeSelf));
		// start, in lower case, is a button method called here directly; it opens the map panel.
		menu.start();
		Assert.Equal(new[] { menu.Map }, panels.Where(p => p.activeSelf));
		menu.Back();
		Assert.Equal(new[] { menu.MainMenu }, panels.Where(p => p.activeSelf));
	}

	[Fact]
	public void CreditAndShopRaiseTheirCaptionWhichThenFades()
	{
		var menu = Make<MainMenuscript>("Menu");
		Run(1);
		menu.Credit();
		Assert.Equal(5, menu.CreditT.color.a);
		menu.Shop();
		// Shop clears the credit caption's alpha to 0 as it raises its own.
		Assert.Equal(0, menu.CreditT.color.a);
		Assert.Equal(5, menu.ShopT.color.a);
		// Three seconds take the alpha from 5 to 2, a fade of 1 a second; 2.1 s more take it to 0
		// or below.
		Run(30);
		Assert.Equal(2, menu.ShopT.color.a, 0.01f);
		Run(21);
		Assert.True(menu.ShopT.color.a <= 0);
	}

	[Fact]
	public void Menu2OpensOnTheMapAndTheTutorialShowsOnceAMapCountdownPlays()
	{
		// Progress 0 makes Play start the tutorial countdown instead of loading a mission.
		PlayerPrefs.SetInt("Point1", 0);
		var menu = Make<MainMenuscript>("Menu");
		// Menu2 is set before the first frame, so the menu opens on the map instead of the main
		// panel.
		menu.Menu2 = true;
		var point = Make<MapMission>("Point1");
		point.MissionN = 3;
		Run(1);
		Assert.True(menu.Map.activeSelf);
		Assert.False(menu.MainMenu.activeSelf || menu.Tuto.activeSelf);
		point.Play();
		Run(1);
		Assert.True(menu.Tuto.activeSelf);
		Assert.False(menu.BG.activeSelf);
	}

	[Fact]
	public void LinksHandTheirAddressToTheEngineAndQuitAsksItToQuit()
	{
		var menu = Make<MainMenuscript>("Menu");
		var hud = MakeHud();
		// The link buttons' addresses are read back from the console, one a line, and stdout is
		// restored before parsing.
		var stdout = System.Console.Out;
		var output = new StringWriter();
		System.Console.SetOut(output);
		menu.facebook();
		menu.Youtube();
		hud.facebook();
		hud.Youtube();
		System.Console.SetOut(stdout);
		// Each non-empty line must parse as an absolute URI; only its host is compared.
		var hosts = output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(a => new System.Uri(a).Host);
		Assert.Equal(new[] { "www.facebook.com", "www.youtube.com", "www.facebook.com", "www.youtube.com" }, hosts);
		// quit is cleared first, so the assertion shows that Quit set it.
		Application.quit = false;
		menu.Quit();
		Assert.True(Application.quit);
	}

	/// <summary>Map point 1, with that progress saved, of that many missions.</summary>
	static MapMission MakePoint(int progress, float missions)
	{
		PlayerPrefs.SetInt("Point1", progress);
		var point = Make<MapMission>("Point1");
		point.ThisPoint = 1;
		point.MissionN = missions;
		return point;
	}

	[Fact]
	public void PlayWithNoProgressCountsDown20SecondsThenAsksForTheMission()
	{
		var point = MakePoint(0, 3);
		Run(1);
		Assert.Equal(0, point.MissLevel.fillAmount);
		point.Play();
		// With no progress, 195 frames are 19.5 s and bring no request; 10 more reach 20.5 s and
		// Mission0.
		Run(195);
		Assert.Null(Application.requested);
		Run(10);
		Assert.Equal("Mission0", Application.requested);
	}

	[Fact]
	public void WithProgressTheFillShowsItAndPlayAsksAtOnce()
	{
		var point = MakePoint(2, 4);
		Run(1);
		// Progress 2 of 4 missions fills to 0.5.
		Assert.Equal(0.5f, point.MissLevel.fillAmount);
		point.Play();
		// With progress, Play asks for Mission2 without a frame being run.
		Assert.Equal("Mission2", Application.requested);
	}

	[Fact]
	public void HoldingAClearsPointsOneToThree()
	{
		// Points 2 to 4 are set to 3 so the result shows which ones A clears.
		PlayerPrefs.SetInt("Point2", 3);
		PlayerPrefs.SetInt("Point3", 3);
		PlayerPrefs.SetInt("Point4", 3);
		MakePoint(3, 4);
		Run(1);
		// One frame with A held clears Point1 to Point3 and leaves Point4 at 3.
		Input.keys.Add("a");
		Run(1);
		Assert.Equal(new[] { 0, 0, 0, 3 }, new[] { 1, 2, 3, 4 }.Select(i => PlayerPrefs.GetInt("Point" + i)));
	}

	[Fact]
	public void TheMissShowsItsImageOnlyPastProgressFour()
	{
		var point = MakePoint(4, 8);
		point.theMiss = true;
		Run(1);
		Assert.Equal(0, point.ImageUI.color.a);
		// The new progress is picked up on the next frame, without remaking the point.
		PlayerPrefs.SetInt("Point1", 5);
		Run(1);
		Assert.Equal(1, point.ImageUI.color.a);
	}
}
