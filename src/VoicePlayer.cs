using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class VoicePlayer : MonoBehaviour {
	public int time;
	// Use this for initialization
	public virtual void  Start (){
		
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		// Calling this every frame pushes the removal back, so it happens only once Update stops
		// running.
		Destroy(gameObject,time);
	}
}
