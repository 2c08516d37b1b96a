/*
 * Tutorial marker that turns toward the active camera. When an object tagged ObjName enters its
 * trigger, it reveals the next marker and removes itself 1 second later. Start hides NextP, so
 * markers appear one after another.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class TutoPos : MonoBehaviour {
	public bool HadNext;
	public GameObject cam;
	public GameObject cam2;
	public GameObject arrow;
	public GameObject NextP;
	public Vector3 Posit;
	public string ObjName;
	public string note;
	// Use this for initialization
	public virtual void  Start (){
		cam = GameObject.Find ("Main Camera");
		cam2 = GameObject.Find ("FaceCam");
		if (HadNext==true) NextP.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if (Player.@event==0) Posit = new Vector3 (cam.transform.position.x,0,cam.transform.position.z);
		if (Player.@event==1) Posit = new Vector3 (cam2.transform.position.x,0,cam2.transform.position.z);
		Quaternion tarRot = Quaternion.LookRotation(Posit - transform.position);
		// Slerp clamps t to 1, so at 60 fps t is about 1.67 and the marker snaps straight to the
		// target rotation.
		transform.rotation = Quaternion.Slerp(transform.rotation, tarRot, Time.deltaTime * 100);
	}
	
	public virtual void  OnTriggerEnter ( Collider Obj   ){
		if (Obj.gameObject.tag==ObjName) {
			if (HadNext==true) NextP.SetActiveRecursively(true);
			Destroy(gameObject,1);
		}
	}
}
