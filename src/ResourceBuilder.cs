/*
 * Spawns random resource pickups around this object. For the first 0.4 seconds it spawns one on
 * every frame, then a batch each time 30 seconds pass. Update decides when to spawn and how many
 * times to call AddRec. AddRec picks one prefab by tier, places it, and resets timer and Add, so
 * every spawn restarts the 30-second wait.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Random = UnityEngine.Random;

[Serializable]
public class ResourceBuilder : MonoBehaviour {
	/// <summary>
	/// Tier 1 to 4 chooses which band of prefabs AddRec rolls from; any other value leaves E
	/// unchanged, so at the initial 0 nothing spawns.
	/// </summary>
	public int ResourceN;
	int E;
	int P;
	int W;
	int M;
	public float timer;
	public float timer2;
	public bool Add;
	public int Redo;
	public GameObject Energy;
	public GameObject Energy2;
	public GameObject Energy3;
	public GameObject Plastic;
	public GameObject Plastic2;
	public GameObject Plastic3;
	public GameObject Wood;
	public GameObject Wood2;
	public GameObject Wood3;
	public GameObject Metal;
	public GameObject Metal2;
	public GameObject Metal3;
	// Use this for initialization
	public virtual void  Start (){
	}
	
	// Update is called once per frame
	public virtual void  Update (){
			timer +=1 * Time.deltaTime;
			if (timer2<0.5f) timer2+=1 * Time.deltaTime;
			if (timer2<0.4f) AddRec();
			if (timer>30) {
				Add=true;
				// Redo is 0 to 4 and only 1, 2 and 3 add extra calls, so a batch holds 1 to 4
				// pickups and a roll of 0 or 4 gives one.
				Redo = Random.Range(0,5);
			}
			if (Add==true) {
			AddRec();
			if (Redo==1) AddRec();
			if (Redo==2) {AddRec(); AddRec();}
			if (Redo==3) {AddRec(); AddRec(); AddRec();}
			Redo=0;
			}
	}
	public virtual void  AddRec (){
			// Int ranges exclude the maximum, so tier 1 rolls 1-3, tier 2 rolls 3-6, tier 3 rolls
			// 6-9 and tier 4 rolls 9-12; neighbouring tiers share one value, e.g. tier 2 can roll
			// 3 and spawn Energy3.
			if (ResourceN==1) E = Random.Range(1,4);
			if (ResourceN==2) E = Random.Range(3,7);
			if (ResourceN==3) E = Random.Range(6,10);
			if (ResourceN==4) E = Random.Range(9,13);
			if (E==1) { //en
				// Local x and y offsets are whole numbers from -10 to 9; Random.Range(0,20)/10 is
				// integer division, giving z 0 for rolls 0-9 and 1 for rolls 10-19.
				Instantiate (Energy, transform.TransformPoint (Random.Range(-10,10), Random.Range(-10,10),Random.Range(0,20)/10), transform.rotation);
			}
			if (E==2) {
				Instantiate (Energy2, transform.TransformPoint (Random.Range(-10,10), Random.Range(-10,10), Random.Range(0,20)/10), transform.rotation);
			}
			if (E==3) {
				Instantiate (Energy3, transform.TransformPoint (Random.Range(-10,10), Random.Range(-10,10), Random.Range(0,20)/10), transform.rotation);
			}
			if (E==4) { //Pl
				// Random.Range(0,0) returns 0, so plastic and wood always spawn at z offset 0.
				Instantiate (Plastic, transform.TransformPoint (Random.Range(-10,10), Random.Range(-10,10), Random.Range(0,0)/10), transform.rotation);
			}
			if (E==5) {
				Instantiate (Plastic2, transform.TransformPoint (Random.Range(-10,10), Random.Range(-10,10), Random.Range(0,0)/10), transform.rotation);
			}
			if (E==6) {
				Instantiate (Plastic3, transform.TransformPoint (Random.Range(-10,10), Random.Range(-10,10), Random.Range(0,0)/10), transform.rotation);
			}
			if (E==7) { //wood
				Instantiate (Wood, transform.TransformPoint (Random.Range(-10,10), Random.Range(-10,10), Random.Range(0,0)/10), transform.rotation);
			}
			if (E==8) {
				Instantiate (Wood2, transform.TransformPoint (Random.Range(-10,10), Random.Range(-10,10), Random.Range(0,0)/10), transform.rotation);
			}
			if (E==9) {
				Instantiate (Wood3, transform.TransformPoint (Random.Range(-10,10), Random.Range(-10,10), Random.Range(0,0)/10), transform.rotation);
			}
			if (E==10) { //Metal
				Instantiate (Metal, transform.TransformPoint (Random.Range(-10,10), Random.Range(-10,10), Random.Range(0,20)/10), transform.rotation);
			}
			if (E==11) {
				Instantiate (Metal2, transform.TransformPoint (Random.Range(-10,10), Random.Range(-10,10), Random.Range(0,20)/10), transform.rotation);
			}
			if (E==12) {
				Instantiate (Metal3, transform.TransformPoint (Random.Range(-10,10), Random.Range(-10,10), Random.Range(0,20)/10), transform.rotation);
			}
			timer=0;
			Add=false;
	}
}
