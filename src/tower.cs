/*
 * A buildable turret. Every frame it finds the nearest object tagged Enemy and turns its "ball"
 * part toward any enemy within 15 units. It fires only while a 20-unit ray along the ball's
 * forward axis hits an Enemy. R, L, F, B and Rot nudge the turret during placement, and Build or
 * the shared BuildingScript.BuldTime flag marks it complete 0.2 s later. Once it is complete,
 * convest is deactivated.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tower : MonoBehaviour
{
	private float curDistance;
	public GameObject closest = null;
	private float dist;
	private float dist2;
	public bool findPl = false;
	public GameObject ball = null;
	public GameObject convest = null;
	public bool BComplit = false;
	private bool shotB = false;
	public GameObject theShot = null;
	private float GunTime;
	public GameObject Gun = null;

	public virtual void Start()
	{
	}

	public virtual GameObject FindClosestEnemy()
	{
		GameObject[] gos = null;
		gos = GameObject.FindGameObjectsWithTag("Enemy");
		float distance = Mathf.Infinity;
		Vector3 position = transform.position;
		GameObject go;
		for (int i = 0; i < gos.Length; i++)
		{
			go = gos[i];
			Vector3 diff = (go.transform.position - position);
			curDistance = diff.sqrMagnitude;
			// Squared distances keep the ordering without a square root. If no Enemy is tagged,
			// closest keeps its earlier value.
			if (curDistance < distance)
			{
				closest = gos[i];
				distance = curDistance;
			}
		}
		return closest;
	}

	public virtual void ShotGun()
	{
		// GunTime gains 20 per second and wraps above 10, so one cycle lasts about 0.5 s. Shots
		// spawn only while it is above 9.5, which is roughly the last 0.025 s of each cycle,
		// usually one or two frames.
		GunTime += 20 * Time.deltaTime;
		if (GunTime > 10)
		{
			GunTime = 0;
		}
		if (shotB)
		{
			if (GunTime > 9.5f)
			{
				Instantiate(theShot, Gun.transform.position, Gun.transform.rotation);
			}
		}
	}

	public virtual void LookAtPlayer()
	{
		Quaternion rotation = Quaternion.LookRotation(closest.transform.position - ball.transform.position);
		ball.transform.rotation = Quaternion.Slerp(ball.transform.rotation, rotation, Time.deltaTime * 5);
	}

	public virtual void Update()
	{
		FindClosestEnemy();
		// An infinite distance when nothing has been found keeps the 15-unit check below from
		// calling LookAtPlayer with a null target.
		dist = closest == null ? Mathf.Infinity : Vector3.Distance(closest.transform.position, transform.position);
		Debug.DrawRay(ball.transform.TransformPoint(new Vector3(0,0,0)), ball.transform.TransformDirection(new Vector3(0, 0, 20)), Color.red);
		RaycastHit hit = new RaycastHit();
		// findPl is recomputed every frame, so a miss or a non-Enemy hit stops firing at once.
		if (Physics.Raycast(ball.transform.TransformPoint(new Vector3(0,0,0)), ball.transform.TransformDirection(new Vector3(0, 0, 20)), out hit, 20))
		{
			if (hit.collider.gameObject.tag == "Enemy")
			{
				findPl = true;
			} else {
				findPl = false;
			}
		} else {
			findPl = false;
		}
		if (dist < 15)
		{
			LookAtPlayer();
			if (findPl)
			{
				ShotGun();
				// shotB is raised only after the first ShotGun call, so the first engaged frame
				// cannot spawn a shot.
				shotB = true;
			}
		}
		if (BComplit)
		{
			convest.SetActiveRecursively(false);
		}
		// While BuldTime is true, every unfinished tower starts BB on each frame until the first
		// BB completes.
		if (BuildingScript.BuldTime == true && !BComplit)
		{
			StartCoroutine(BB());
		}
	}

	public virtual void R()
	{
		// Translate works in local space. F and B move along local Y, not Z.
		transform.Translate(new Vector3(.2f, 0, 0));
	}
	public virtual void L()
	{
		transform.Translate(new Vector3(-.2f, 0, 0));
	}
	public virtual void F()
	{
		transform.Translate(new Vector3(0, -.2f, 0));
	}
	public virtual void B()
	{
		transform.Translate(new Vector3(0, .2f, 0));
	}
	public virtual void Rot()
	{
		transform.Rotate(new Vector3(0, 0, 5));
	}
	public virtual void Build()
	{
		StartCoroutine(BB());
	}
	public virtual void Remov()
	{
		// The object is destroyed after a 0.2 s delay, not in the same frame.
		Destroy(gameObject, .2f);
	}
	public virtual IEnumerator BB()
	{
		yield return new WaitForSeconds(.2f);
		BComplit = true;
	}

	public virtual void Main() {}
}
