/*
 * Tracks capture progress in Miss, shown through the Fill image until it reaches 1. Each Update
 * first finds the nearest Enemy-tagged object and caches its distance in dist, which OnTriggerStay
 * reads on later physics steps. A non-holder zone gains progress while the Player is inside and no
 * enemy is within 20 units; a holder zone gains progress while an Enemy is inside. At 1, the
 * completion objects are swapped, FillG is untagged, and End runs on every following frame until
 * the object is destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class MissionPosition : MonoBehaviour
{
	public bool Holder;
	bool Mission;
	float Miss;
	float curDistance;
	float dist;
	float timer;
	public GameObject MoveA1;
	public GameObject Complet;
	public GameObject Complet2;
	public GameObject closest;
	public GameObject FillG;
	public Image Fill;
	public bool audioa;
	public virtual  void  Start ()
	{
		Miss = 0;
		Mission = false;
	}
	public virtual  void  Update ()
	{
		FindClosestEnemy();
		// A null closest gives Infinity, so the player's distance check in OnTriggerStay passes.
		dist = closest == null ? Mathf.Infinity : Vector3.Distance( closest.transform.position, transform.position );
		if ( Miss >= 1 )
		{
			Mission = true;
			Complet.SetActiveRecursively( true );
			Complet2.SetActiveRecursively( false );
			FillG.tag = "Untagged";
			End();
		}
		else
		{
			Fill.fillAmount = Miss;
		}
	}
	public virtual  void  OnTriggerStay ( Collider Obj )
	{
		if ( !Holder )
		{
			if ( Obj.gameObject.tag == "Player" )
			{
				if ( dist > 20 )
				{
					// At 0.1 per second of stay, progress goes from 0 to 1 in about 10 seconds.
					Miss += 0.1f * Time.deltaTime;
				}
			}
		}
		if ( Holder )
		{
			if ( Obj.gameObject.tag == "Enemy" )
			{
				// At 0.005 per second, filling takes about 200 seconds of enemy presence.
				Miss += 0.005f * Time.deltaTime;
			}
		}
	}
	public virtual  GameObject FindClosestEnemy ()
	{
		GameObject[] gos = null;
		gos = GameObject.FindGameObjectsWithTag( "Enemy" );
		float distance = Mathf.Infinity;
		Vector3 position = transform.position;
		Vector3 diff;
		for ( int index = 0; index < gos.Length; index++ )
		{
			GameObject go = gos[index];
			diff = go.transform.position - position;
			// Squared distance ranks candidates the same as true distance without a square root.
			curDistance = diff.sqrMagnitude;
			if ( curDistance < distance )
			{
				closest = go;
				distance = curDistance;
			}
		}
		return closest;
	}
	public virtual  void  End ()
	{
		if ( !audioa )
		{
			// The audioa flag limits this spawn to the first End call.
			UnityEngine.Object.Instantiate( MoveA1,transform.position,transform.rotation);
			audioa = true;
		}
		// Accumulates real time across frames, so destruction and the Goal increment follow about
		// 4.5 seconds after completion.
		timer += 1 * Time.deltaTime;
		if ( timer > 4.5f )
		{
			UnityEngine.Object.Destroy( gameObject );
			ScreenScript.Goal++;
		}
	}
	public virtual  void  Main ()
	{
	}
}
