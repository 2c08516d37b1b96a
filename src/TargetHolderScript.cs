using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class TargetHolderScript : MonoBehaviour {
	public GameObject Target;
	// Use this for initialization
	public virtual void  Start (){
		Target= GameObject.Find ("target0");
		
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		// Copies the position of the object named target0 every frame; Start finds it by name.
		transform.position = Target.transform.position;
	}
}
