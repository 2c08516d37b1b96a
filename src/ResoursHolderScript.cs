/*
 * Resource holder that is removed after a random 20-39 second lifetime, or once Ammo-tagged
 * collisions have used up its Cont hit count.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Random = UnityEngine.Random;

[Serializable]
public class ResoursHolderScript : MonoBehaviour {
	public float timer;
	public int End;
	public int Cont;
	// Use this for initialization
	public virtual void  Start (){
		// A Cont left at 0 in the Inspector becomes a random 20 to 199 hits.
		if (Cont==0) Cont = Random.Range(20,200);
		End = Random.Range(20,40);
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		timer +=1 * Time.deltaTime;
		if (timer> End) Destroy (gameObject);
		if (Cont<=0) Destroy(gameObject);
	}
	
	public virtual void  OnCollisionEnter ( Collision Obj   ){
		if (Obj.gameObject.tag=="Ammo") Cont--;
	}
}
