/*
 * Adds a resource pickup of one of four kinds to the static ScreenScript totals: one unit when it
 * appears, and a larger kind-specific amount if a Player-tagged object touches it before its
 * 10-second removal.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class ResourceScript : MonoBehaviour {
	public int EnOrPlOrWoOrMt;
	// 1 -> E
	// 2 -> P
	// 3 -> W
	// 4 -> Mt
	// Use this for initialization
	public virtual void  Start (){
		if (EnOrPlOrWoOrMt==1) ScreenScript.energy++;
		if (EnOrPlOrWoOrMt==2) ScreenScript.Plastic++;
		if (EnOrPlOrWoOrMt==3) ScreenScript.Wood++;
		if (EnOrPlOrWoOrMt==4) ScreenScript.Metal++;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		Destroy(gameObject,10);
	}
	
	public virtual void  OnCollisionEnter ( Collision obj   ){
		if (obj.gameObject.tag=="Player") {
			if (EnOrPlOrWoOrMt==1) ScreenScript.energy++;
			if (EnOrPlOrWoOrMt==2) ScreenScript.Plastic+=4;
			if (EnOrPlOrWoOrMt==3) ScreenScript.Wood+=3;
			if (EnOrPlOrWoOrMt==4) ScreenScript.Metal+=2;
			Destroy(gameObject);
		}
	}
}
