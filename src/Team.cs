/*
 * Keeps up to three companion objects, found by name, in step with static flags. Each frame, every
 * inactive companion is hidden, moved to this object's position and given health 10. AddFriend1
 * then sets at most one more flag, based on Player.AssistU. Companions therefore appear one per
 * frame at this spot until basUp allows no more.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class Team : MonoBehaviour {
	public GameObject Player1;
	public GameObject Player2;
	public GameObject Player3;
	public int basUp;
	[NonSerialized]
	public static bool Pl1;
	[NonSerialized]
	public static bool Pl2;
	[NonSerialized]
	public static bool Pl3;
	[NonSerialized]
	public static bool Pl1C;
	[NonSerialized]
	public static bool Pl2C;
	[NonSerialized]
	public static bool PB1;
	[NonSerialized]
	public static bool PB2;
	[NonSerialized]
	public static bool PB3;
	// Use this for initialization
	public virtual void  Start (){
		Player1 = GameObject.Find ("Player1");
		Player2 = GameObject.Find ("Player2");
		Player3 = GameObject.Find ("Player3");
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		basUp = (int)(Player.AssistU);
		if (Pl1==true)Player1.SetActiveRecursively(true);
		else{ 
			Player1.SetActiveRecursively(false);PB1=true;
			Posi();
			Friend1.health=10;
		}
		if (Pl2==true)Player2.SetActiveRecursively(true);
		else{ 
			Player2.SetActiveRecursively(false);PB2=true;
			Posi();
			Friend2.health=10;
		}
		if (Pl3==true)Player3.SetActiveRecursively(true);
		else{ 
			Player3.SetActiveRecursively(false);PB3=true;
			Posi();
			Friend3.health=10;
		}
		AddFriend1();
	}
	public virtual void  Posi (){
		if (PB1==true) {
			Player1.transform.position = transform.position;
			PB1=false;
		}
		if (PB2==true) {
			Player2.transform.position = transform.position;
			PB2=false;
		}
		if (PB3==true) {
			Player3.transform.position = transform.position;
			PB3=false;
		}
	}
	/// <summary>
	/// With basUp 3 and no flags set, Pl1, Pl2 and Pl3 turn on over three frames; nothing in this
	/// class turns a flag off.
	/// </summary>
	public virtual void  AddFriend1 (){
		if (basUp==1) Pl1=true;
		if (basUp==2){
			if(Pl1==false&&Pl2==false) Pl1=true;
			else if(Pl1==true&&Pl2==false) Pl2=true;
			else if(Pl1==false&&Pl2==true) Pl1=true;
		}
		if (basUp==3){
			if (Pl1==false) Pl1=true;
			else if (Pl1==true&&Pl2==false) Pl2=true;
			else if (Pl1==true&&Pl2==true&&Pl3==false) Pl3=true;
		}
	}
}
