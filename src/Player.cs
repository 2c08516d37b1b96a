/*
 * Controls the main character, whose health is ScreenScript.battery. The static @event selects a
 * mode: in mode 0 the character walks toward its "target" object, and in mode 1 it stands, turns
 * toward ShotPn0 and fires while the left mouse button is held. Update also drives hiding, grenade
 * and melee cooldowns, and copies upgrade values into static mirrors. Upgrades cost
 * ScreenScript.XP. Setting Saving writes the upgrades to PlayerPrefs once, and holding "z" reloads
 * them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Player : MonoBehaviour
{
	public Animator animator = null;
	public UnityEngine.UI.Image HideRedB = null;
	public GameObject HideRedG = null;
	public GameObject target = null;
	public GameObject ShotP = null;
	public GameObject Gun = null;
	public GameObject theShot = null;
	public GameObject Budy = null;
	public GameObject GrenadP = null;
	public GameObject GrenadG = null;
	public GameObject GrenadB = null;
	public GameObject MeleeP = null;
	public GameObject MeleeG = null;
	private NavMeshAgent agent;
	[System.NonSerialized]
	public static int cr;
	private float dist;
	[System.NonSerialized]
	public static int @event = 0;
	[System.NonSerialized]
	public static float speed = 0.00f;
	private float stopTime;
	private float HideRed;
	private float GreTimer;
	private bool HideB;
	private bool Go;
	private bool thePlayer;
	private string str;
	private int MaxEvent;
	[System.NonSerialized]
	public static bool Resicle;
	private float EDist;
	private float GunTime;
	[System.NonSerialized]
	public static int grenadNum;
	[System.NonSerialized]
	public static bool Saving = false;
	public float SpeedU = 0.0f;
	public float ShotNU = 0.0f;
	private float AmmoDis = 0.0f;
	public float RadarU = 0.0f;
	private float HidingU = 0.0f;
	private float BagU = 0.0f;
	private float MeleeU = 0.0f;
	private float ShotDrU = 0.0f;
	public float HealthU = 0.0f;
	public float GrenadU = 0.0f;
	public float Assist = 0.0f;
	[System.NonSerialized]
	public static float HideTime = 0.0f;
	private float curDistance;
	public GameObject closest = null;
	public GameObject BuildP = null;
	private float MeleeT;
	[System.NonSerialized]
	public static float AmmoDisC = 0.0f;
	[System.NonSerialized]
	public static float RadarUC = 0.0f;
	[System.NonSerialized]
	public static float BagUC = 0.0f;
	[System.NonSerialized]
	public static float ShotDrUC = 0.0f;
	[System.NonSerialized]
	public static float AssistU = 0.0f;

	public virtual void Start()
	{
		// Seeds the grenade count from the inspector value. From then on grenadNum is the
		// authority, and Update copies it back into GrenadU each frame.
		grenadNum = (int) GrenadU;
		Saving = false;
		thePlayer = true;
		MaxEvent = 2;
		str = gameObject.name.Substring(6);
		// Characters from index 6 of the object name must parse as an integer, and that number
		// picks the follow target "target" + cr.
		cr = int.Parse(str);
		agent = GetComponent<NavMeshAgent>();
		animator = GetComponent<Animator>();
		Go = true;
		target = GameObject.Find("target" + cr);
		ShotP = GameObject.Find("ShotPn0");
	}

	public virtual void Update()
	{
		GrenadU = grenadNum;
		if (@event == 1)
		{
			lookAtShotP();
		}
		if (Saving)
		{
			SaveGame();
		}
		if (Input.GetKey("z"))
		{
			LoadGame();
		}	
		// The agent's speed comes from the static speed that Animations ramps, so a stopped
		// character (speed 0) cannot move on the NavMesh.
		agent.speed = speed;
		FindClosestEnemy();
		if (MeleeU > 0)
		{
			// Started every frame while melee is unlocked. MeleeF itself checks range and
			// cooldown, so most of these coroutines end at once.
			StartCoroutine(MeleeF());
		}
		if (Resicle)
		{
			animator.SetBool("IsDead", false);

			animator.SetBool("Resicle", true);

			speed = 0;
		} else {
			animator.SetBool("Resicle", false);
		}
		if (ScreenScript.battery <= 0)
		{
			animator.SetBool("IsDead", true);

			gameObject.tag = "Untagged";

		} else {

			// The tag is restored here each frame. HideF runs later in the same Update and may
			// strip it again, so that order keeps hiding in effect.
			gameObject.tag = "Player";

			Resicle = false;

			if (thePlayer)
			{
				// Only mode 0 lets the character walk. Any other mode freezes it with speed 0 so
				// it can aim and shoot.
				if (@event == 0)
				{
					Go = true;
				} else {

					Go = false;

					speed = 0;
				}
			} else {
				Go = true;
			}
			animator.SetFloat("Speed", speed);
			if (Go)
			{
				followPlayer();
				Animations();
			}
			if (thePlayer)
			{
				if (Input.GetMouseButton(0))
				{
					if (@event == 1)
					{
						ShotGun();
					}
				} else {
					animator.SetBool("Shot", false);
				}
			}

			Upgrade();
			if (HideB)
			{
				HideF();
			}
			HideRedB.fillAmount = HideRed;
			if (HideRed < 1)
			{
				// The hide meter refills at 0.01 per second, about 100 seconds from empty to full,
				// and Hide requires a full meter.
				HideRed += 0.01f * Time.deltaTime;
			}
			if (HidingU > 0)
			{
				HideRedG.SetActiveRecursively(true);
			} else {
				HideRedG.SetActiveRecursively(false);
			}
			if (GrenadU > 0)
			{
				GrenadB.SetActiveRecursively(true);
				// Grenades need GreTimer of at least 2, so this gives a two-second cooldown
				// between throws.
				if (GreTimer < 2)
				{
					GreTimer += 1 * Time.deltaTime;
				}
			} else {
				GrenadB.SetActiveRecursively(false);
			}
			EDist = closest == null ? Mathf.Infinity : Vector3.Distance(closest.transform.position, transform.position);
			if (MeleeT < 5)
			{
				MeleeT += 1 * Time.deltaTime;
			}
		}
	}

	public virtual void followPlayer()
	{
		agent.destination = target.transform.position;
	}
	public virtual void Animations()
	{
		if (Go)
		{
			dist = Vector3.Distance(target.transform.position, transform.position);
			animator.SetFloat("Speed", speed);
			// A speed upgrade lowers the distance at which the character accelerates. SpeedU 0
			// gives 20 units, 1 gives 10 and 3 gives 5. Closer in, speed settles near 0.5, and
			// under 0.5 units it stops.
			if (dist > 20 / (1 + SpeedU))
			{
				if (speed < 1)
				{
					speed += .1f;
				}
			}
			if (dist > 0.5f && dist < 20 / (1 + SpeedU))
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

	public virtual void EventFu()
	{
		BuildingScript.BuldTime = true;

		@event++;

		// With MaxEvent 2 the mode alternates 0, 1, 0. The call also raises
		// BuildingScript.BuldTime, which towers read to finish building.
		if (@event > MaxEvent - 1)
		{
			@event = 0;
		}
	}

	public virtual void ShotGun ()
	{
		GunTime += 20 * Time.deltaTime;

		// GunTime rises 20 per second and wraps above 6 − ShotNU, firing while above 3 − ShotNU.
		// With ShotNU 0, the cycle is about 0.3 s and shots spawn in its second half. With ShotNU
		// 2, it wraps above 4 and fires above 1.
		if (GunTime > 6 - ShotNU)
		{
			GunTime = 0;
		}

		if (Input.GetMouseButton(0))
		{
			lookAt();

			animator.SetBool("Shot", true);

			if (GunTime > 3 - ShotNU)
			{
				Instantiate (theShot, Gun.transform.position, Gun.transform.rotation);

				// Firing sets HideTime to HidingU, which ends any active hide on the next HideF
				// call.
				HideTime = HidingU;
			}
		}
	}

	public virtual void lookAt ()
	{
		if (ScreenScript.battery > 0)
		{
		}
	}

	public virtual void lookAtShotP ()
	{
		if (ScreenScript.battery > 0)
		{
			Quaternion rotation = Quaternion.LookRotation (ShotP.transform.position - transform.position);

			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime*3);
		}
	}

	public virtual void lookAtEnemy ()
	{
		if (ScreenScript.battery > 0)
		{
			Quaternion rotation = Quaternion.LookRotation (closest.transform.position - transform.position);

			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 5);
		}
	}

	public virtual void OnCollisionEnter(Collision obj)
	{

		if (ScreenScript.battery > 0)
		{
			if (obj.gameObject.tag == "Exp")
			{
				Hited();
				// Damage scales with frame time and shrinks with HealthU. At a 0.02 s frame, an
				// explosion costs 500·0.02/100 = 0.1 with HealthU 0, and 0.05 with HealthU 100. An
				// ammo hit costs 0.06 with HealthU 0.
				ScreenScript.battery -= 500 * Time.deltaTime / (100 + HealthU);
				ScreenScript.HitA += 30 * Time.deltaTime;

			}

			if (obj.gameObject.tag == "Ammo")
			{
				Hited();

				ScreenScript.battery -= 300 * Time.deltaTime / (100 + HealthU);
			}			
		}
	}

	public virtual void OnTriggerStay(Collider obj)
	{
		if (obj.gameObject.tag == "Charge")
		{
			// Standing inside a Charge trigger restores 0.1 battery per second.
			ScreenScript.battery += 0.1f * Time.deltaTime;
		}

	}

	public virtual void Hited()
	{
		ScreenScript.HitA += 30 * Time.deltaTime;
	}
	public virtual void HideF()
	{
		// HideTime stops climbing just past HidingU. While it is below HidingU the character drops
		// its Player tag and its Budy model is hidden, so HidingU sets the hide length in seconds.
		if (HideTime < HidingU + 1)
		{
			HideTime += 1 * Time.deltaTime;
		}		
		if (HideTime < HidingU)
		{
			gameObject.tag = "Untagged";
			Budy.SetActiveRecursively(false);
		} else {
			gameObject.tag = "Player";
			Budy.SetActiveRecursively(true);
		}
	}
	public virtual void Hide()
	{
		// Hiding spends the whole meter at once and is refused until the meter is full again.
		if (HideRed >= 1)
		{
			HideTime = 0;
			HideB = true;
			HideRed = 0;
		}
	}
	public virtual void Grenad()
	{
		if (grenadNum > 0)
		{
			StartCoroutine(GrendatTh());
		}
	}

	public virtual IEnumerator GrendatTh ()
	{
		if (ScreenScript.battery > 0)
		{
			// The cooldown is checked and reset before the first wait, and the count drops before
			// the grenade spawns 0.3 s after the press.
			if (GreTimer >= 2)
			{
				GreTimer = 0;

				animator.SetBool("Grenad", true);
				yield return new WaitForSeconds (.1f);

				animator.SetBool("Grenad", false);

				grenadNum--;

				yield return new WaitForSeconds (.2f);

				Instantiate (GrenadG, GrenadP.transform.position, GrenadP.transform.rotation);
				HideTime = HidingU;
			}
		}
	}

	public virtual IEnumerator MeleeF ()
	{
		// Melee needs an enemy within 2 units and a five-second cooldown. The enemy is faced both
		// before and after the 0.1 s animation pulse.
		if (EDist < 2 && MeleeT >= 5)
		{
			animator.SetBool("Melee", true);
			lookAtEnemy();
			MeleeT = 0;


			yield return new WaitForSeconds (.1f);

			lookAtEnemy();

			animator.SetBool("Melee", false);

			StartCoroutine(AddMelee());

			HideTime = HidingU;
		}
	}		

	public virtual IEnumerator AddMelee ()
	{
		// The melee object spawns at the grenade point's position but takes MeleeP's rotation.
		Instantiate (MeleeG, GrenadP.transform.position, MeleeP.transform.rotation);
		yield return new WaitForSeconds(1);
	}		
	public virtual GameObject FindClosestEnemy ()
	{
		GameObject[] gos = null;
		gos = GameObject.FindGameObjectsWithTag("Enemy");

		float distance = Mathf.Infinity;

		Vector3 position = transform.position;

		for (int i = 0; i < gos.Length; i++)
		{
			
			Vector3 diff = (gos [i].transform.position - position);
			// Squared lengths preserve the ordering without square roots. With no Enemy tagged,
			// closest and therefore EDist keep the previous enemy.
			curDistance = diff.sqrMagnitude;

			if (curDistance < distance)
			{
				closest = gos [i];

				distance = curDistance;


			} 		
		}
		return closest;
	}
	
	public virtual void Upgrade()
	{
		// Copies the private upgrade levels into static fields each frame so they can be read
		// without a Player reference.
		BagUC = BagU;
		AmmoDisC = AmmoDis;
		RadarUC = RadarU;
		ShotDrUC = ShotDrU;
        AssistU = Assist;
    }

    public virtual void UpSpeed()
    {
        // The check uses <=, so a purchase still goes through at the limit. SpeedU can therefore
        // reach 6, and the other upgrades likewise end one step above their stated bound.
        if (ScreenScript.XP >= 1200 && SpeedU <= 5)
        {
            SpeedU += 1;

            ScreenScript.XP -= 1200;
        }
    }

    public virtual void UpShot()
    {
        if (ScreenScript.XP >= 1600 && ShotNU <= 5)
        {
            ShotNU += 1;

            ScreenScript.XP -= 1600;
        }
    }

    public virtual void UpHealth()
    {
        if (ScreenScript.XP >= 1300 && HealthU <= 400)
        {
            HealthU += 100;

            ScreenScript.XP -= 1300;
        }
    }

    public virtual void UpAmmoDist()
    {
        if (ScreenScript.XP >= 2000 && AmmoDis <= 1.6f)
        {
            AmmoDis += .4f;

            ScreenScript.XP -= 2000;
        }
    }

    public virtual void UpRadar()
    {
        if (ScreenScript.XP >= 1000 && RadarU <= 2)
        {
            RadarU += 1;

            ScreenScript.XP -= 1000;
        }
    }

    public virtual void UpHide()
    {
        if (ScreenScript.XP >= 1500 && HidingU <= 25)
        {
            HidingU += 5;

            ScreenScript.XP -= 1500;
        }
    }

    public virtual void UpBag()
    {
        if (ScreenScript.XP >= 950 && BagU <= 50)
        {
            BagU += 10;

            ScreenScript.XP -= 950;
        }
    }

    public virtual void UpGrenad()
    {
        // GrenadU mirrors grenadNum from the last Update, so this buys grenades while the current
        // count is 5 or less.
        if (ScreenScript.XP >= 1000 && GrenadU <= 5)
        {
            grenadNum += 1;

            ScreenScript.XP -= 1000;
        }
    }

    public virtual void UpShotDirec()
    {
        if (ScreenScript.XP >= 1250 && ShotDrU <= 10)
        {
            ShotDrU += 2;

            ScreenScript.XP -= 1250;
        }
    }

    public virtual void Upkick()
    {
        if (ScreenScript.XP >= 2000 && MeleeU <= 1)
        {
            MeleeU += 1;

            ScreenScript.XP -= 2000;
        }
    }

    public virtual void UpAssist()
    {
        if (ScreenScript.XP >= 3000 && Assist <= 3)
        {
            Assist += 1;

            ScreenScript.XP -= 3000;
        }
    }

	public virtual void SaveGame()
	{

		// Keys carry leading and some trailing spaces. LoadGame must use the identical strings, or
		// GetFloat returns its default of 0.
		PlayerPrefs.SetFloat(" SpeedU", SpeedU);
		PlayerPrefs.SetFloat(" ShotNU", ShotNU);
		PlayerPrefs.SetFloat(" AmmoDis", AmmoDis);
		PlayerPrefs.SetFloat(" RadarU ", RadarU);
		PlayerPrefs.SetFloat(" HidingU ", HidingU);
		PlayerPrefs.SetFloat(" BagU", BagU);
		PlayerPrefs.SetFloat(" MeleeU ", MeleeU);
		PlayerPrefs.SetFloat(" ShotDrU ", ShotDrU);
		PlayerPrefs.SetFloat(" HealthU ", HealthU);
		PlayerPrefs.SetFloat(" GrenadU", GrenadU);
		PlayerPrefs.SetFloat(" Assist", Assist);
		Debug.Log("GameSaved");
		// Clearing the flag makes the save run once per request rather than every frame.
		Saving = false;
	}

	public virtual void LoadGame()
	{
		SpeedU = PlayerPrefs.GetFloat(" SpeedU");
		ShotNU = PlayerPrefs.GetFloat(" ShotNU");
		AmmoDis = PlayerPrefs.GetFloat(" AmmoDis");
		RadarU = PlayerPrefs.GetFloat(" RadarU ");
		HidingU = PlayerPrefs.GetFloat(" HidingU ");
		BagU = PlayerPrefs.GetFloat(" BagU");
		MeleeU = PlayerPrefs.GetFloat(" MeleeU ");
		ShotDrU = PlayerPrefs.GetFloat(" ShotDrU ");
		HealthU = PlayerPrefs.GetFloat(" HealthU ");
		// The stored grenade count is truncated back to an int. Update then copies it into GrenadU
		// on the next frame.
		grenadNum = (int) PlayerPrefs.GetFloat(" GrenadU");
		Assist = PlayerPrefs.GetFloat(" Assist");
	}

	public virtual void Main() {}
}
