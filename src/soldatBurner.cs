/*
 * Spawns theprefab at this transform while no object named Player4 exists and the a key is held.
 */
using System;
using UnityEngine;
[Serializable]
public class soldatBurner : MonoBehaviour
{
	public GameObject theprefab;
	public virtual  void  Start ()
	{
	}
	public virtual  void  Update ()
	{
		// GetKey is true on every frame the key is down, so holding it spawns one copy per frame.
		if ( GameObject.Find( "Player4" ) == null && Input.GetKey( "a" ) )
		{
			UnityEngine.Object.Instantiate( theprefab,transform.position,transform.rotation);
		}
	}
	public virtual  void  Main ()
	{
	}
}
