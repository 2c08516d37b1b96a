using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class UpCam2Script : MonoBehaviour {
	public GameObject Player;
	// Use this for initialization
	public virtual void  Start (){
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		// Follows the player on x and z while keeping its own height.
		transform.position = new Vector3 (Player.transform.position.x, transform.position.y, transform.position.z);
		transform.position = new Vector3 (transform.position.x, transform.position.y, Player.transform.position.z);
	}
}
