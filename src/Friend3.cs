/*
 * Drives one allied squad member along a NavMesh. It follows its own "target" object and breaks
 * off to chase, face and shoot the nearest object tagged Enemy. Each Update runs the same order:
 * find the nearest enemy, adjust the animation speed, then choose by distance between following
 * the target, chasing the enemy or firing. Health, speed and Player are static, so every Friend3
 * instance shares them. When health reaches zero, coroutines clear Team.Pl3 and later deactivate
 * the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Friend3 : MonoBehaviour
{
	public int PlayCop = 0;

	public Animator animator = null;
	public GameObject target = null;
	[System.NonSerialized]
	public static int Player;
	private NavMeshAgent agent;
	private float dist;
	[System.NonSerialized]
	public static float speed = 0.0f;
	private float stopTime;
	private bool Go;
	private string str;
	public GameObject Gun = null;
	public GameObject theShot = null;
	public GameObject ShotP = null;
	private float curDistance;
	public GameObject closest = null;
	public bool shotB = false;
	public float AtractDist = 0.0f;
	private float EnmDist;
	[System.NonSerialized]
	public static int health;
	private float GunTime = 0.0f;

	public virtual void Start()
	{
		health = 20;
		// Characters from index 6 of the object name must parse as an integer, or int.Parse
		// throws. For example, if they are "3", Player becomes 3 and the follow target is the
		// object named "target3".
		str = gameObject.name.Substring(6);
		Player = int.Parse(str);
		agent = GetComponent<NavMeshAgent>();
		animator = GetComponent<Animator>();
		Go = true;
		target = GameObject.Find("target" + Player);
		ShotP = GameObject.Find("ShotPn0");
	}

	public virtual void Update()
	{
		if (health > 0)
		{
			RaycastHit hit = new RaycastHit();

			FindClosestEnemy();

			Animations();

			// With no enemy yet, the distance is infinite, so the comparison below always falls
			// through to following the target.
			EnmDist = closest == null ? Mathf.Infinity : Vector3.Distance(closest.transform.position, transform.position);

			Debug.DrawRay(transform.TransformPoint(new Vector3(0,1,0)), transform.TransformDirection(new Vector3(0, 0, 5)), Color.red);

			// Sets up three bands. With AtractDist 10, an enemy 8 away is only chased. At 4 away
			// the unit also turns toward it and probes forward, and it fires only if the probe
			// hits an Enemy.
			if (EnmDist < AtractDist)
			{
				followEnemy();

				if (EnmDist < (AtractDist/2))
				{
					lookAtEnemy();

					// The ray starts one unit above the pivot and points along local forward, with
					// a length of 5. An enemy inside half of AtractDist but beyond 5 units is
					// therefore chased, not shot.
					if (Physics.Raycast(transform.TransformPoint(new Vector3(0,1,0)), transform.TransformDirection(new Vector3(0, 0, 5)), out hit, 5))
					{
						if (hit.collider.gameObject.tag == "Enemy" && EnmDist < (AtractDist/2))
						{
							lookAtEnemy();

							speed = 0;

							ShotGun();

							// shotB is set only after ShotGun returns, so the first frame of an
							// engagement only advances GunTime and does not fire.
							shotB = true;

							// A large stopping distance lets the agent stay put while it shoots,
							// instead of pressing onto the enemy.
							agent.stoppingDistance = 20;
						} else {
							followPlayer();

							animator.SetBool("Shot", false);

							agent.stoppingDistance = 0;
						}

					}
				}

			} else {

				followPlayer();

				animator.SetBool("Shot", false);

				agent.stoppingDistance = 0;
			}

		}

		// This block runs every frame while health stays at or below zero, so EndIt and DestR are
		// started again on each of those frames.
		if (health <= 0)
		{
			speed = 0;

			animator.SetBool("IsDead", true);

			StartCoroutine(EndIt());

			gameObject.tag = "Untagged";

			StartCoroutine(DestR());

		}
	}

	public virtual IEnumerator DestR()
	{
		yield return new WaitForSeconds (6);

		gameObject.SetActiveRecursively(false);
	}
	public virtual void followPlayer ()
	{
		if (health > 0)
		{
			agent.destination = target.transform.position;

		}
	}

	public virtual void followEnemy ()
	{
		if (health > 0)
		{
			agent.destination = closest.transform.position;

		}
	}

	public virtual void Animations ()
	{
		if (Go && health > 0)
		{
			dist = Vector3.Distance(target.transform.position, transform.position);

			animator.SetFloat("Speed", speed);
			// Speed ramps toward the target. Beyond 20 units it climbs by 0.1 per frame until it
			// reaches at least 1. Between 0.5 and 20 units it settles near 0.5: for example, 0.45
			// rises to 0.55, then drops by 0.01 per frame until it is below 0.5 again.
			if (dist > 20)
			{
				if (speed < 1)
				{
					speed += .1f;
				}
			}
			if (dist > 0.5f && dist < 20)
			{
				if (speed >= .5f)
				{
					speed -= .01f;

				} else {
					speed += .1f;
				}
			}
			if (dist < .5f && speed > 0)
			{
				speed = 0;
			}
			if (Colliders.touch && speed < .1f)
			{
				animator.SetBool("Crouch", true);
			}
			if (speed > .1f)
			{
				Colliders.touch = false;

				animator.SetBool("Crouch", false);
			}
			// After three seconds below 0.1 speed the "Stopt" flag is raised. Any positive speed
			// resets the timer.
			if (speed < .1f)
			{
				if (stopTime >= 3)
				{
					animator.SetBool("Stopt", true);

				} else {
					stopTime += 1 * Time.deltaTime;
				}
			}
			if (speed > 0)
			{
				stopTime = 0;

				animator.SetBool("Stopt", false);
			}
			

		}
	}

	public virtual void ShotGun ()
	{
		if (CameraS.Move)
		{
			// GunTime grows 20 per second and wraps above 4, giving a cycle of about 0.2 s. A shot
			// spawns on every frame in the upper half of that cycle (above 2), and each shot also
			// drains ScreenScript.battery.
			GunTime += 20 * Time.deltaTime;

			if (GunTime > 4)
			{
				GunTime = 0;
			}
			if (shotB)
			{
				lookAtEnemy();

				if (GunTime > 2)
				{
					ScreenScript.battery -= 0.5f * Time.deltaTime / 100;

					animator.SetBool("Shot", true);

					Instantiate (theShot, Gun.transform.position, Gun.transform.rotation);
				}
			}
		}
	}

	public virtual void lookAtEnemy ()
	{
		if (health > 0)
		{
			Quaternion rotation = Quaternion.LookRotation (closest.transform.position - transform.position);

			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 10);
		}
	}

	public virtual GameObject FindClosestEnemy ()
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

			// Comparing squared lengths keeps the same order as real distances without a square
			// root. When no Enemy exists, closest keeps its previous value.
			curDistance = diff.sqrMagnitude;

			if (curDistance < distance)
			{
				closest = gos [i];

				distance = curDistance;

			} 		
		}

		return closest;
	}

	public virtual void OnCollisionEnter(Collision obj)
	{

		// Starting from 20, seven explosion hits (21 damage) or twenty ammo hits bring health to
		// zero or below.
		if (obj.gameObject.tag == "Exp" && health > 0)
		{
			StartCoroutine(isHit());
			health -= 3;
		}

		if (obj.gameObject.tag == "Ammo" && health > 0)
		{
			StartCoroutine(isHit());
			health--;
		}


	}

	public virtual IEnumerator isHit()
	{
		animator.SetBool("hited", true);
		yield return new WaitForSeconds (.1f);

		animator.SetBool("hited", false);
	}

	public virtual IEnumerator EndIt()
	{
		yield return new WaitForSeconds(5);

		Team.Pl3 = false;
	}

	public virtual void Main() {}
}
