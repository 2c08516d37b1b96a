/*
 * Projectile that moves forward 30 units per second and expires after 1 second, or after 1 plus
 * Player.AmmoDisC when Player2 is set.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class TheShotGun : MonoBehaviour {
	public GameObject Plastic;public GameObject Wood;public GameObject Metal;public GameObject Energy;
	public float Dis;
	public bool Player2;
	// Use this for initialization
	public virtual void  Start (){
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		transform.Translate(new Vector3(0,0,30 * Time.deltaTime));
		if (Player2==true)Destroy (gameObject,1+Player.AmmoDisC);
		else Destroy (gameObject,1);
	}
	
	public virtual void  OnCollisionEnter ( Collision obj   ){
		// Hits on other Ammo-tagged objects are ignored; any other hit spawns the prefab matching
		// a resource tag, if one matches, and removes the shot 0.1 seconds later.
		if (obj.gameObject.tag=="Ammo") return;
		if (obj.gameObject.tag=="Plastic") {
			Instantiate (Plastic, transform.position, transform.rotation);
		}
		if (obj.gameObject.tag=="Wood") {
			Instantiate (Wood, transform.position, transform.rotation);
		}
		if (obj.gameObject.tag=="Metal") {
			Instantiate (Metal, transform.position, transform.rotation);
		}
		if (obj.gameObject.tag=="Energy") {
			Instantiate (Energy, transform.position, transform.rotation);
		}
		Destroy (gameObject, 0.1f);
	}
}
