/*
 * Checks the mission HUD, ScreenScript, and the orbiting camera, CameraS. For the HUD it covers
 * the round reset on the first frame, the win, the four ways to lose, pause, mute and the scene
 * buttons; for the camera, turning, pitching and build mode. Most of the state checked is static
 * on ScreenScript, Player and CameraS, shared by all scripts and kept between tests, so each test
 * or helper sets the values it reads. MakeHud gives a mission of one goal, so setting Goal to 1
 * after the first frame wins.
 */
using UnityEngine;
using Xunit;

public class MissionTests : SceneTest
{
	[Fact]
	public void StartResetsTheRoundAndTheHudShowsItsState()
	{
		// Stale values, as a previous round would leave them, so that the first frame's reset is
		// visible: Goal back to 0 and the battery full.
		PlayerPrefs.SetInt("XP", 300);
		PlayerPrefs.SetInt("Money", 40);
		ScreenScript.battery = 0.2f;
		ScreenScript.Goal = 3;
		Player.grenadNum = 2;
		var hud = MakeHud();
		Put("Marker", 0, 0, "Tuto");
		Run(1);
		Assert.Equal(0, ScreenScript.Goal);
		Assert.Equal("Hold the bridge", hud.Subj.text);
		Assert.Equal(1, hud.batteryVol.fillAmount);
		Assert.Equal("XP 300", hud.XPT.text);
		Assert.Equal("40$", hud.MoneyT.text);
		Assert.Equal("2", hud.GrenadT.text);
		// MissionGoal 1 with Goal 0 leaves 1 to show.
		Assert.Equal("1", hud.PosRestUI.text);
		Assert.True(hud.MoveB.activeSelf && !hud.AttkB.activeSelf);
		// Event 1 is attack mode and swaps the move button for the attack button.
		Player.@event = 1;
		Run(1);
		Assert.True(!hud.MoveB.activeSelf && hud.AttkB.activeSelf);
		// An alarm shows and clears after its text has faded, 100 s on.
		ScreenScript.engage = true;
		Run(1);
		Assert.Equal("Engage", hud.engageT.text);
		// 1010 frames are 101 s.
		Run(1010);
		Assert.False(ScreenScript.engage);
	}

	[Fact]
	public void ReachingTheGoalWinsWithRandomMoneyAndXPAddedAndSaved()
	{
		PlayerPrefs.SetInt("XP", 300);
		PlayerPrefs.SetInt("Money", 40);
		var hud = MakeHud();
		hud.ThisPoint = 2;
		hud.MissionNumber = 4;
		Run(1);
		ScreenScript.Goal = 1;
		// Goal is set only after the first frame, which resets it to 0; 1.5 s later the victory
		// screen is up and time is stopped.
		Run(15);
		Assert.True(hud.VictoryI.activeSelf && !hud.Controle.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// Money from 30 to 79 and XP from 0 to 99 are random, repeatable through SceneTest's seed,
		// and each is added once to the saved totals.
		Assert.InRange(ScreenScript.AdMon, 30, 79);
		Assert.InRange(ScreenScript.AdXPR, 0, 99);
		Assert.Equal(40 + ScreenScript.AdMon, PlayerPrefs.GetInt("Money"));
		Assert.Equal(300 + ScreenScript.AdXPR, PlayerPrefs.GetInt("XP"));
		// ThisPoint 2 decides the saved key: the win stores 5 under Point2.
		Assert.Equal(5, PlayerPrefs.GetInt("Point2"));
		Assert.True(Player.Saving);
		// Pausing and resuming on the victory screen pays nothing more.
		hud.Pause();
		hud.Pause();
		Run(15);
		Assert.Equal(40 + ScreenScript.AdMon, PlayerPrefs.GetInt("Money"));
	}

	[Theory]
	[InlineData("time")]
	[InlineData("hold point")]
	[InlineData("engaged")]
	[InlineData("battery")]
	public void EachWayToLoseEndsInTheLossScreen(string way)
	{
		var hud = MakeHud();
		// Each case turns on one way to lose: the timer with StarTime 1, a hold point whose goal
		// is already reached, an engage while DontEngage is set, or an empty battery.
		hud.UsTime = way == "time";
		hud.StarTime = 1;
		hud.HoldPoint = way == "hold point";
		hud.DontEngage = true;
		// A hold-point mission is lost when its goal count is reached, here at once.
		hud.MissionGoal = way == "hold point" ? 0 : 1;
		Run(1);
		// engage and battery are set after the first frame, which resets the battery to 1.
		ScreenScript.engage = way == "engaged";
		ScreenScript.battery = way == "battery" ? 0 : 1;
		// 80 frames are 8 s, well past the one-second timer.
		Run(80);
		// A hold-point loss has its own screen, Lossing2; the other three share Lossing.
		Assert.True((way == "hold point" ? hud.Lossing2 : hud.Lossing).activeSelf);
		Assert.False(hud.Controle.activeSelf || hud.VictoryI.activeSelf);
	}

	[Fact]
	public void PauseMuteFullResourceAndTheSceneButtons()
	{
		var hud = MakeHud();
		Run(1);
		hud.Pause();
		// Pause toggles: the first call stops time and shows the panel, the second undoes both.
		Assert.Equal(0, Time.timeScale);
		Assert.True(hud.PauseG.activeSelf);
		hud.Pause();
		Assert.Equal(1, Time.timeScale);
		Assert.False(hud.PauseG.activeSelf);
		hud.SoundF();
		Assert.Equal(0, AudioListener.volume);
		// SoundF toggles the listener volume between 0 and 1 the same way.
		hud.SoundF();
		Assert.Equal(1, AudioListener.volume);
		hud.FullResource();
		Assert.Equal(50000, ScreenScript.XP);
		hud.MainMenu();
		Assert.Equal("MainMenu", Application.requested);
		hud.Continu();
		Assert.Equal("MainMenu2", Application.requested);
		// Restart asks for the loaded level by its index, 3, not by a name.
		Application.loadedLevel = 3;
		hud.Restart();
		Assert.Equal(3, Application.requested);
	}

	/// <summary>The orbiting camera with its pitch holder as a child, easing toward its target.</summary>
	static CameraS MakeCamera()
	{
		// These button flags are statics, so they are cleared before each camera is made.
		CameraS.R = CameraS.L = CameraS.U = CameraS.D = CameraS.topView = CameraS.Move = false;
		var cam = Make<CameraS>("Camera");
		cam.Cont.transform.parent = cam.transform;
		cam.smooth = 2;
		return cam;
	}

	[Fact]
	public void BuildEntersBuildModeZoomingOutToTopViewAndLeavesIt()
	{
		// Both flags are static and cleared here, so that Build starts from outside build mode.
		ScreenScript.OnBuild = MainCam.zoomOut = false;
		var hud = MakeHud();
		var cam = MakeCamera();
		var main = Make<MainCam>("Main Camera");
		Run(1);
		hud.Build();
		Assert.True(ScreenScript.OnBuild && BuildingScript.BuldTime);
		// After 2.5 s the zoom and top view have ended, with the main camera near z -10 and the
		// pitch at least 0.34.
		Run(25);
		Assert.False(MainCam.zoomOut || CameraS.topView);
		Assert.Equal(-10, main.transform.position.z, 1f);
		Assert.True(cam.Rota >= 0.34f);
		// A second Build leaves build mode.
		hud.Build();
		Assert.False(ScreenScript.OnBuild);
	}

	[Fact]
	public void TheButtonsTurnAndPitchTheCameraWithinItsLimitsAsItEasesToItsTarget()
	{
		var cam = MakeCamera();
		// The camera eases toward target1 at x 10 during the whole test.
		cam.target1.position = new Vector3(10, 0, 0);
		Run(1);
		cam.right();
		Run(10);
		cam.Nright();
		Run(1);
		// 50 degrees a second for 1 s: the rotation's y is sin(25 degrees).
		Assert.Equal(0.423f, cam.transform.rotation.y, 0.02f);
		cam.Down();
		// Down held 4 s pitches to its limit, 0.34 to 0.37; Up held 6 s then reaches the other
		// limit, -0.33 to -0.3.
		Run(40);
		cam.NDown();
		Assert.InRange(cam.Rota, 0.34f, 0.37f);
		cam.Up();
		Run(60);
		Assert.InRange(cam.Rota, -0.33f, -0.3f);
		// After 11.2 s of easing the camera sits within 0.1 of target1's x 10.
		Assert.Equal(10, cam.transform.position.x, 0.1f);
	}

	[Fact]
	public void NMoveFStopsMovingAfterAFifthOfASecond()
	{
		var cam = MakeCamera();
		Run(1);
		cam.MoveF();
		// MoveF and NMoveF at once: Move is still true at 0.1 s and false by 0.4 s.
		cam.NMoveF();
		Run(1);
		Assert.True(CameraS.Move);
		Run(3);
		Assert.False(CameraS.Move);
	}
}
