using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Boo.Lang;

[Serializable]
public class building3 : MonoBehaviour {
	public GameObject convest;
	public bool BComplit;
	public bool skills2;
	// Use this for initialization
	public virtual void  Start (){
		
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if (BComplit == true)  convest.SetActiveRecursively(false);
		// While the shared building flag is set, a coroutine is started every frame until the
		// building is complete; only the first completion plays its sound.
		if (BuildingScript.BuldTime == true && BComplit == false) StartCoroutine (BB());
	}
	public virtual void  R (){
		transform.Translate(new Vector3(0.2f,0,0)); 
	}
	public virtual void  L (){
		transform.Translate(new Vector3(-0.2f,0,0)); 
	}
	public virtual void  F (){
		// F and B move on the local y axis in 0.2-unit steps, and Rot turns around z, matching the
		// building's local axes.
		transform.Translate(new Vector3(0,-0.2f,0)); 
	}
	public virtual void  B (){
		transform.Translate(new Vector3(0,0.2f,0)); 
	}
	public virtual void  Rot (){
		transform.Rotate(new Vector3(0,0,5));
	}
	public virtual void  Build (){
		StartCoroutine (BB());
	}
	public virtual void  Remov (){
		Destroy (gameObject, 0.2f);
	}
	public virtual IEnumerator  BB (){
		yield return new WaitForSeconds(0.2f);
		if (BComplit == false) GetComponent<AudioSource>().Play ();
		BComplit = true;
	}
	public virtual void  Skills (){
		// Each call toggles the skills on or off.
		if (skills2==false) {
			skills2=true;
			ScreenScript.skills = true;
		}
		else{
			skills2=false;
			ScreenScript.skills = false;
		} 
	}
}
