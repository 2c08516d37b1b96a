/*
 * Pickup that is destroyed on contact with the Player, first adding to the shared ScreenScript
 * battery and Money values according to its flags; both flags can apply.
 */
using System;
using UnityEngine;
[Serializable]
public class healthBox : MonoBehaviour
{
	public bool Health;
	public bool money;
	public virtual  void  Start ()
	{
	}
	public virtual  void  Update ()
	{
	}
	public virtual  void  OnCollisionEnter ( Collision obj )
	{
		if ( obj.gameObject.tag == "Player" )
		{
			if ( Health )
			{
				// Scaled by the frame time of the collision frame, so the amount added varies with
				// frame rate.
				ScreenScript.battery += 3 * Time.deltaTime;
			}
			if ( money )
			{
				// Integer Range excludes its maximum, so this adds 5 to 49.
				ScreenScript.Money += UnityEngine.Random.Range( 5, 50 );
			}
			UnityEngine.Object.Destroy( gameObject );
		}
	}
	public virtual  void  Main ()
	{
	}
}
