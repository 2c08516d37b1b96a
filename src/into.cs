/*
 * Spins the object 80 degrees per second around its y axis and loads the MainMenu scene once timer
 * passes EndTime seconds.
 */
using System;
using UnityEngine;
[Serializable]
public class into : MonoBehaviour
{
	public float timer;
	public float EndTime;
	public virtual  void  Start ()
	{
	}
	public virtual  void  Update ()
	{
		timer += 1 * Time.deltaTime;
		if ( timer > EndTime )
		{
			// Timer keeps growing, so this request repeats each frame until the scene changes.
			Application.LoadLevel( "MainMenu" );
		}
		transform.Rotate( new Vector3( 0, 80 * Time.deltaTime, 0 ) );
	}
	public virtual  void  Main ()
	{
	}
}
