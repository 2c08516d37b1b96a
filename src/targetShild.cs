/*
 * Relocates a target to a random spot on a square ring around its parent's origin, keeping local
 * y. Placement happens on the first Update, after each random interval Rnd, whenever the downward
 * probe loses the Flor ground, whenever the upward probe hits something other than a Player or
 * Friend, and while it overlaps another target trigger.
 */
using System;
using UnityEngine;
[Serializable]
public class targetShild : MonoBehaviour
{
	/// <summary>
	/// Set by Start, so each target places itself on its first Update.
	/// </summary>
	[NonSerialized]
	public bool Placed;
	public float timer;
	public int Rnd;
	public bool findF;
	public bool findW;
	public float TargetDist;
	public float Active;
	public int XP;
	public int ZP;
	public virtual  void  Start ()
	{
		Placed = true;
		Rnd = 5;
		// Zero is treated as unset; left at zero, the ranges in Place and Rnd would collapse to 0.
		if ( TargetDist == 0 )
		{
			TargetDist = 1;
		}
		if ( Active == 0 )
		{
			Active = 1;
		}
	}
	public virtual  void  Update ()
	{
		if ( Placed )
		{
			Place();
		}
		if ( timer >= Rnd )
		{
			timer = 0;
			Place();
			// With Active 1, a float from 10 to 30 is truncated, so 17.8 becomes a 17-second wait.
			Rnd = (int)UnityEngine.Random.Range( 10 * Active, 30 * Active );
		}
		else
		{
			timer += 1 * Time.deltaTime;
		}
		Debug.DrawRay( transform.TransformPoint( new Vector3( 0, 0.5f, 0.5f ) ), transform.TransformDirection( new Vector3( 0, -0.2f, 0 ) ), Color.red);
		RaycastHit hit = default(RaycastHit);
		// Probes 0.2 units down from half a unit up and forward; a hit on a non-Flor collider
		// leaves findF unchanged.
		if ( Physics.Raycast( transform.TransformPoint( new Vector3( 0, 0.5f, 0.5f ) ), transform.TransformDirection( new Vector3( 0, -0.2f, 0 ) ), out hit, 0.2f ) )
		{
			if ( hit.collider.gameObject.tag == "Flor" )
			{
				findF = true;
			}
		}
		else
		{
			findF = false;
		}
		Debug.DrawRay( transform.TransformPoint( new Vector3( 0, -0.5f, 0.5f ) ), transform.TransformDirection( new Vector3( 0, 2, 0 ) ), Color.red);
		// Probes 2 units up from half a unit below; any other collider counts as blocking.
		if ( Physics.Raycast( transform.TransformPoint( new Vector3( 0, -0.5f, 0.5f ) ), transform.TransformDirection( new Vector3( 0, 2, 0 ) ), out hit, 2 ) )
		{
			if ( hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag == "Friend" )
			{
				findW = false;
			}
			else
			{
				findW = true;
			}
		}
		else
		{
			findW = false;
		}
		// Both checks may call Place in the same frame; the next frame's probes test the new spot.
		if ( findW )
		{
			Place();
		}
		if ( !findF )
		{
			Place();
		}
	}
	public virtual  void  Place ()
	{
		// Integer Range excludes its maximum, so XP and ZP are 0 or 1, and exactly one branch runs
		// per axis.
		XP = UnityEngine.Random.Range( 0, 2 );
		ZP = UnityEngine.Random.Range( 0, 2 );
		if ( XP == 0 )
		{
			// With TargetDist 2, x lands between 30 and 70 local units.
			float rnd = UnityEngine.Random.Range( 15 * TargetDist, 35 * TargetDist );
			Vector3 newLocal = transform.localPosition;
			newLocal.x = rnd;
			transform.localPosition = newLocal;
		}
		if ( XP == 1 )
		{
			float rnd2 = UnityEngine.Random.Range( -35 * TargetDist, -15 * TargetDist );
			Vector3 newLocal2 = transform.localPosition;
			newLocal2.x = rnd2;
			transform.localPosition = newLocal2;
		}
		if ( ZP == 0 )
		{
			float rnd3 = UnityEngine.Random.Range( 15 * TargetDist, 35 * TargetDist );
			Vector3 newLocal3 = transform.localPosition;
			newLocal3.z = rnd3;
			transform.localPosition = newLocal3;
		}
		if ( ZP == 1 )
		{
			float rnd4 = UnityEngine.Random.Range( -35 * TargetDist, -15 * TargetDist );
			Vector3 newLocal4 = transform.localPosition;
			newLocal4.z = rnd4;
			transform.localPosition = newLocal4;
		}
		// Clears the first-frame flag so Update stops forcing placement.
		Placed = false;
	}
	public virtual  void  OnTriggerStay ( Collider obj )
	{
		if ( obj.gameObject.tag == "target" )
		{
			Place();
		}
	}
	public virtual  void  Main ()
	{
	}
}
