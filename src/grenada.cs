/*
 * Moves a thrown object forward along its local z axis and detonates it by spawning Exp and ExpPc
 * at its pose and destroying itself. Detonation happens on any collision with an object not tagged
 * Flor, or about 2 seconds after the object starts updating.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class grenada : MonoBehaviour
{
	public GameObject Exp;
	public GameObject ExpPc;
	public float power;
	public virtual  void  Start ()
	{
		power = 1;
	}
	public virtual  void  Update ()
	{
		// Power decays from 1 at 0.8 per second and stops once at or below 0.1, about 1.1 seconds
		// in, leaving a floor speed near 1.5 units per second.
		if ( power > 0.1f )
		{
			power -= 0.8f * Time.deltaTime;
		}
		transform.Translate( new Vector3( 0, 0, power * Time.deltaTime * 15 ) );
		// A new Expl starts every frame; the first one fires about 2 seconds after spawn, and
		// destroying the object stops the rest.
		StartCoroutine( Expl () );
	}
	public virtual  IEnumerator  Expl ()
	{
		yield return new WaitForSeconds( 2 );
		UnityEngine.Object.Instantiate( Exp,transform.position,transform.rotation);
		UnityEngine.Object.Instantiate( ExpPc,transform.position,transform.rotation);
		UnityEngine.Object.Destroy( gameObject );
	}
	public virtual  void  OnCollisionEnter ( Collision Obj )
	{
		if ( Obj.gameObject.tag == "Flor" )
		{
			return;
		}
		UnityEngine.Object.Instantiate( Exp,transform.position,transform.rotation);
		UnityEngine.Object.Instantiate( ExpPc,transform.position,transform.rotation);
		UnityEngine.Object.Destroy( gameObject );
	}
	public virtual  void  Main ()
	{
	}
}
