/*
 * Runs a level's mission HUD and outcome, keeping game state in static fields that other scripts
 * read and write directly. Start resets part of that state and loads Money and XP from
 * PlayerPrefs. Update then polls that state each frame to refresh text and images, switch controls
 * by Player.@event and check the mission rules. Reaching MissionGoal wins unless HoldPoint is set,
 * in which case it loses. A timer running out, an alarm under DontEngage or an empty battery also
 * lose. Buttons call the public toggles and scene loaders.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Boo.Lang;
using UnityEngine.UI;
using Random = UnityEngine.Random;

[Serializable]
public class ScreenScript : MonoBehaviour {
	[NonSerialized]
	public static float battery = 1;
	//Mission
	public string Subject;
	public bool HoldPoint;
	public bool UsTime;
	public bool DontEngage;
	public float StarTime;
	public int ThisPoint;
	public int MissionNumber;
	public int MissionGoal;
	[NonSerialized]
	public static int PosRest;
	[NonSerialized]
	public static int Timing; 
	[NonSerialized]
	public static int AdXPR;
	[NonSerialized]
	public static int AdMon;
	[NonSerialized]
	public static int Goal;
	public Image batteryVol;
	public Image Hited;
	public Text XPT;
	public Text XPT3;
	public Text engageT;
	public Text MoneyT;
	public Text GrenadT;
	public Text AdMoney;
	public Text AdXPRUI;
	public Text LevelUp;
	public Text Subj;
	public Text TimingUI;
	public Text PosRestUI;
	public GameObject Grenade;
	public GameObject MoveB;
	public GameObject AttkB;
	public GameObject PauseG;
	public GameObject Player0;
	public GameObject TimingG;
	public GameObject GRNDNUM;
	public GameObject RotPad;
	public GameObject[] PosRestNum;
	public GameObject Controle;
	public GameObject VictoryI;
	public GameObject Lossing;
	public GameObject Lossing2;
	[NonSerialized]
	public static bool OnBuild;
	[NonSerialized]
	public static bool PauseV;
	[NonSerialized]
	public static string Mission;
	[NonSerialized]
	public static bool XPB;
	bool Sound;
	bool Won;
	bool Engaged;
	[NonSerialized]
	public static int XP;
	[NonSerialized]
	public static int Money;
	[NonSerialized]
	public static int energy;
	[NonSerialized]
	public static int Plastic;
	[NonSerialized]
	public static int Wood;
	[NonSerialized]
	public static int Metal;
	[NonSerialized]
	public static int StockE;
	[NonSerialized]
	public static int StockP;
	[NonSerialized]
	public static int StockW;
	[NonSerialized]
	public static int StockM;
	[NonSerialized]
	public static bool skills;
	[NonSerialized]
	public static float HitA;
	[NonSerialized]
	public static bool engage;
	[NonSerialized]
	public static Vector3 EngagePos;
	// Use this for initialization
	public virtual void  Start (){
		// Statics survive scene loads, so Start clears battery, Goal, HitA and the flags here;
		// resource counts and Stock values are not reset by this method.
		battery = 1;
		Subj.text = Subject;
		Time.timeScale = 1;
		Goal =0;
		HitA = 0;
		Money = PlayerPrefs.GetInt("Money");
		XP = PlayerPrefs.GetInt("XP");
		Time.timeScale=1;
		XPB=true;
		engage = false;
		Sound=true;
		PauseV=false;
		AudioListener.volume = 1;
		PauseG.SetActiveRecursively(false);
		Lossing.SetActiveRecursively(false);
		VictoryI.SetActiveRecursively(false);
		TimingG.SetActiveRecursively(false);
		Controle.SetActiveRecursively(true);
		Player0 = GameObject.Find ("Player0");
	}
	
	// Update is called once per frame
	public virtual void  Update (){
			//hold point
		if (HoldPoint==true) { 
			if (Goal==MissionGoal) Lose3();
			TimingG.SetActiveRecursively(true);
			StarTime +=1 * Time.deltaTime;
			Timing = (int) StarTime;
			TimingUI.text = string.Empty+Timing;
		}
		// Counts every object tagged Tuto on each frame for the remaining-points readout.
		PosRestNum = GameObject.FindGameObjectsWithTag ("Tuto");
		PosRest = PosRestNum.Length;
		PosRestUI.text = string.Empty+PosRest;
		if (UsTime==true) { 
			// The cast truncates, so the loss fires once less than a second remains, e.g. StarTime
			// 0.9 gives Timing 0.
			Timing = (int) StarTime;
			TimingG.SetActiveRecursively(true);
			if (StarTime>0) StarTime -=1 * Time.deltaTime;
			TimingUI.text = string.Empty+Timing;
			if (Timing<=0) Lose();
		}
		else if (HoldPoint==false) TimingG.SetActiveRecursively(false);
		// Lose starts a new coroutine on every frame its condition holds, so several can be running
		// at once; win starts once.
		if (DontEngage==true&&engage==true) Lose();
		LevelUp.text ="+Level";
		AdMoney.text = "+"+AdMon+"$";
		AdXPRUI.text = "+"+AdXPR+"XP";
		if (Goal==MissionGoal&&HoldPoint==false&&Won==false) { Won=true; StartCoroutine (win()); }
		if (engage==true&&Engaged==false) {
			// A new alarm sets an alpha of 5, which fades at 0.05 per second, about 80 seconds
			// before it drops to 1 and about 100 seconds before engage clears.
			engageT.color = new Color (engageT.color.r,engageT.color.g,engageT.color.b,5);
			engageT.text = "Engage";
		}
		if (engageT.color.a>0) engageT.color = new Color (engageT.color.r,engageT.color.g,engageT.color.b,engageT.color.a-0.05f*Time.deltaTime);
		if (engageT.color.a<=0) engage=false;
		Engaged=engage;
		// HitA fades at 0.1 per second, so an alpha of 1 takes 10 seconds to reach 0; the hit
		// overlay copies it below.
		if (HitA>0) HitA-=0.1f*Time.deltaTime;
		if (battery<=0) Lose();
		Hited.color = new Color (Hited.color.r,Hited.color.g,Hited.color.b,HitA);
		XPT3.text= "XP "+XP;
		MoneyT.text =string.Empty+Money+"$";
		if (Player.grenadNum<1) GRNDNUM.SetActiveRecursively(false);
		else GRNDNUM.SetActiveRecursively(true);
		GrenadT.text = string.Empty+Player.grenadNum;
		// XPB stays true until the first XPF finishes its 8-second wait, so a new XPF starts on
		// every frame until then.
		if (XPB==true) StartCoroutine (XPF());
		// The fill is set before the clamp, and the battery loss check above reads the unclamped
		// value.
		batteryVol.fillAmount = battery;
		if (battery>1) battery=1;
		if (battery<0) battery=0;
		// Grenade is hidden in both branches; only the movement and rotation pads depend on event
		// 0.
		if (Player.@event==0) {
			Grenade.SetActiveRecursively(false);
			MoveB.SetActiveRecursively(true);
			RotPad.SetActiveRecursively(true);
		}
		else {
			MoveB.SetActiveRecursively(false);
			Grenade.SetActiveRecursively(false);
			RotPad.SetActiveRecursively(false);
		}
		if (Player.@event==1) {
			AttkB.SetActiveRecursively(true);
			OnBuild=false;
		}
		else AttkB.SetActiveRecursively(false);
		if (OnBuild==true) {
			CameraS.Move=false;
		}
		if (XP<0) XP=0;
		XPT.text= "XP "+XP;
	}
	/// <summary>
	/// Toggles build mode; only entering it zooms the camera out, switches to top view and sets the
	/// shared building flag, and leaving it resets none of these.
	/// </summary>
	public virtual void  Build (){
		if (OnBuild==true) OnBuild = false;
		else{
			OnBuild=true;
			MainCam.zoomOut=true;
			CameraS.topView=true;
			BuildingScript.BuldTime=true;
		}
	}
	/// <summary>
	/// A timeScale of 0 also stalls any coroutine waiting on WaitForSeconds until the game resumes.
	/// </summary>
	public virtual void  Pause (){
		if (PauseV==false) {
			Time.timeScale=0;
			PauseV=true;
			PauseG.SetActiveRecursively(true);
		}
		else{ 
			Time.timeScale=1;
			PauseV=false;
			PauseG.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Shows the XP text at full alpha, then after 8 scaled seconds lowers it by one frame's
	/// deltaTime and clears XPB.
	/// </summary>
	public virtual IEnumerator  XPF (){
		XPT.color = new Color (XPT.color.r,XPT.color.g,XPT.color.b,1);
		yield return new WaitForSeconds(8);
		if (XPT.color.a>0) 
		XPT.color = new Color (XPT.color.r,XPT.color.g,XPT.color.b,XPT.color.a-1*Time.deltaTime);
		XPB=false;
	}
	public virtual void  MainMenu (){
		
		Application.LoadLevel("MainMenu");
		 
	}
	public virtual void  FullResource (){
		XP = 50000;
	}
	/// <summary>
	/// Waits 1 second, then freezes time and shows the victory panel. It rolls a reward of 30-79
	/// money and 0-99 XP and adds it to the totals. It saves these and stores MissionNumber plus
	/// one under the key Point followed by ThisPoint.
	/// </summary>
	public virtual IEnumerator  win (){
		yield return new WaitForSeconds(1);
		Controle.SetActiveRecursively(false);
		VictoryI.SetActiveRecursively(true);
		Time.timeScale=0;
		AdMon = Random.Range(30,80);
		AdXPR = Random.Range(0,100);
		LevelUp.text ="+Level";
		AdMoney.text = "+"+AdMon+"$";
		AdXPRUI.text = "+"+AdXPR+"XP";
		XP += AdXPR;
		Money += AdMon;
		PlayerPrefs.SetInt("XP", XP);
		PlayerPrefs.SetInt("Money", Money);
		PlayerPrefs.SetInt("Point"+ThisPoint, MissionNumber+1);
		Player.Saving=true;
	}
	public virtual void  Lose (){
		StartCoroutine (Lose2());
		
	}
	/// <summary>
	/// After 5 scaled seconds, lowers timeScale once by a frame's deltaTime (about 1 to 0.98 at 60
	/// fps), then swaps the controls for the loss panel; a paused or frozen game never gets past
	/// the wait.
	/// </summary>
	public virtual IEnumerator  Lose2 (){
		yield return new WaitForSeconds(5);
		if (Time.timeScale>0) Time.timeScale -=1*Time.deltaTime;
		Controle.SetActiveRecursively(false);
		Lossing.SetActiveRecursively(true);
	}
	public virtual void  Lose3 (){
		StartCoroutine (Lose4());
		
	}
	/// <summary>
	/// Works like Lose2 with a 2-second wait and the hold-point loss panel.
	/// </summary>
	public virtual IEnumerator  Lose4 (){
		yield return new WaitForSeconds(2);
		if (Time.timeScale>0) Time.timeScale -=1*Time.deltaTime;
		Controle.SetActiveRecursively(false);
		Lossing2.SetActiveRecursively(true);
	}
	public virtual void  Continu (){
		Application.LoadLevel ("MainMenu2");
	}
	public virtual void  Restart (){
		Application.LoadLevel (Application.loadedLevel);
	}
	public virtual void  SoundF (){
		if (Sound==true) {Sound=false;
			AudioListener.volume =0;
		}
		else { AudioListener.volume =1; Sound=true;}
	}
	public virtual void  facebook (){
		Application.OpenURL("https://www.facebook.com/SampleStudio.Page/");
	}
	public virtual void  Youtube (){
		Application.OpenURL("https://www.youtube.com/watch?v=EXAMPLE_VIDEO");
	}
}
