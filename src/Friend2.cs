/*
 * Mirrors Friend1 for a second squad member, with its own static health, speed and Player and its
 * own Team.Pl2 slot. It follows the "target" object named by the number in its name and chases the
 * nearest "Enemy" within AtractDist. It stops to fire, draining ScreenScript.battery, when a
 * 5-unit forward ray confirms an enemy within half that range. Because the statics belong to
 * Friend2, every Friend2 instance shares one health pool and one speed. Death clears Team.Pl2
 * after 5 s and deactivates the object after 6 s.
 */
using UnityEngine;
using System.Collections;
using System;

public class Friend2 : MonoBehaviour
{
    public int PlayCop;

    public Animator animator;

    public GameObject target;

    public GameObject ShotP;

    /// <summary>
    /// Static: the number parsed from the name, shared by every Friend2.
    /// </summary>
    public static int Player;

    public Friend2()
    {
    }

    public virtual void Start()
    {
        Friend2.health = 20;
        // Everything after the sixth character must parse as an integer, otherwise int.Parse
        // throws.
        this.str = this.gameObject.name.Substring(6);
        Friend2.Player = int.Parse(this.str);
        this.agent = this.GetComponent<UnityEngine.NavMeshAgent>();
        this.animator = this.GetComponent<UnityEngine.Animator>();
        this.Go = true;
        // Needs an object named "target" followed by the parsed digits.
        this.target = UnityEngine.GameObject.Find("target" + Friend2.Player);
        this.ShotP = UnityEngine.GameObject.Find("ShotPn0");
    }

    UnityEngine.NavMeshAgent agent;
    float dist;
    /// <summary>
    /// Static, shared by all instances; in this class it only drives the animator's Speed
    /// parameter.
    /// </summary>
    public static float speed;
    float stopTime;
    bool Go;
    string str;

    public GameObject Gun;
    public GameObject theShot;
    public GameObject closest = null;
    float curDistance;

    public bool shotB;
    /// <summary>
    /// Chase range; the aim and fire check starts at half of it.
    /// </summary>
    public float AtractDist;

    float EnmDist;
    public static int health;
    public virtual void Update()
    {
        if (Friend2.health > 0)
        {
            UnityEngine.RaycastHit hit;
            hit = new UnityEngine.RaycastHit();
            this.FindClosestEnemy();
            this.Animations();
            // With no "Enemy"-tagged object found, no enemy is in range.
            this.EnmDist = this.closest == null ? Single.PositiveInfinity : UnityEngine.Vector3.Distance(this.closest.transform.position, this.transform.position);
            UnityEngine.Debug.DrawRay(this.transform.TransformPoint(new UnityEngine.Vector3(0, 1, 0)), this.transform.TransformDirection(new UnityEngine.Vector3(0, 0, 5)), UnityEngine.Color.red);
            // With AtractDist 30, it chases below 30 and aims and casts below 15.
            if (!(this.EnmDist >= this.AtractDist))
            {
                this.followEnemy();
                if (!(this.EnmDist >= this.AtractDist / 2))
                {
                    this.lookAtEnemy();
                    // A miss leaves the destination and stopping distance as they were.
                    if (UnityEngine.Physics.Raycast(this.transform.TransformPoint(new UnityEngine.Vector3(0, 1, 0)), this.transform.TransformDirection(new UnityEngine.Vector3(0, 0, 5)), out hit, 5))
                    {
                        if ((hit.collider.gameObject.tag == "Enemy") && !(this.EnmDist >= this.AtractDist / 2))
                        {
                            this.lookAtEnemy();
                            Friend2.speed = 0;
                            // Runs before shotB is set, so the first frame in range does not fire.
                            this.ShotGun();
                            this.shotB = true;
                            // Keeps the agent up to 20 units short of the enemy while shooting.
                            this.agent.stoppingDistance = 20;
                        }
                        else
                        {
                            this.followPlayer();
                            this.animator.SetBool("Shot", false);
                            this.agent.stoppingDistance = 0;
                        }
                    }
                }
            }
            else
            {
                this.followPlayer();
                this.animator.SetBool("Shot", false);
                this.agent.stoppingDistance = 0;
            }
        }

        // Repeats every frame after death, launching coroutines until Team deactivates it once the
        // first EndIt has freed its slot.
        if (Friend2.health <= 0)
        {
            Friend2.speed = 0;
            this.animator.SetBool("IsDead", true);
            this.StartCoroutine(this.EndIt());
            this.gameObject.tag = "Untagged";
            this.StartCoroutine(this.DestR());
        }
    }

    /// <summary>
    /// Runs one second after EndIt, so Team.Pl2 is already cleared when the object goes inactive.
    /// </summary>
    public virtual System.Collections.IEnumerator DestR()
    {
        yield return new UnityEngine.WaitForSeconds(6);
        this.gameObject.SetActiveRecursively(false);
    }

    public virtual void followPlayer()
    {
        if (Friend2.health > 0)
        {
            this.agent.destination = this.target.transform.position;
        }
    }

    public virtual void followEnemy()
    {
        if (Friend2.health > 0)
        {
            this.agent.destination = this.closest.transform.position;
        }
    }

    public virtual void Animations()
    {
        if (this.Go && Friend2.health > 0)
        {
            this.dist = UnityEngine.Vector3.Distance(this.target.transform.position, this.transform.position);
            this.animator.SetFloat("Speed", Friend2.speed);
            // Per-frame steps: +0.1 toward 1 beyond 20 units; between 0.5 and 20, +0.1 below 0.5
            // and -0.01 above, hovering near 0.5; 0 within 0.5.
            if (!(this.dist <= 20) && !(Friend2.speed >= 1))
            {
                Friend2.speed += 0.1f;
            }

            if (!(this.dist <= 0.5f) && !(this.dist >= 20))
            {
                if (!(Friend2.speed >= 0.5f))
                {
                    Friend2.speed += 0.1f;
                }
                else
                {
                    Friend2.speed -= 0.01f;
                }
            }

            if (!(this.dist >= 0.5f) && !(Friend2.speed <= 0))
            {
                Friend2.speed = 0;
            }

            // Crouches only when Colliders.touch is set and speed is under 0.1; moving faster
            // clears both.
            if (Colliders.touch && !(Friend2.speed >= 0.1f))
            {
                this.animator.SetBool("Crouch", true);
            }
            if (!(Friend2.speed <= 0.1f))
            {
                Colliders.touch = false;
                this.animator.SetBool("Crouch", false);
            }

            // stopTime is reset whenever speed is above 0, so Stopt only appears after 3 s at
            // speed 0.
            if (!(Friend2.speed >= 0.1f))
            {
                if (!(this.stopTime >= 3))
                {
                    this.stopTime += 1 * UnityEngine.Time.deltaTime;
                }
                else
                {
                    this.animator.SetBool("Stopt", true);
                }
            }

            if (!(Friend2.speed <= 0))
            {
                this.stopTime = 0;
                this.animator.SetBool("Stopt", false);
            }
        }
    }
    float GunTime;
    public virtual void ShotGun()
    {
        if (CameraS.Move)
        {
            // A 0.2 s cycle at 20 per second; a shot spawns on each frame with GunTime above 2,
            // and each such frame costs battery at 0.005 per second.
            this.GunTime += 20 * UnityEngine.Time.deltaTime;
            if (!(this.GunTime <= 4))
            {
                this.GunTime = 0;
            }

            if (this.shotB)
            {
                this.lookAtEnemy();
                if (!(this.GunTime <= 2))
                {
                    ScreenScript.battery -= ((0.5f * UnityEngine.Time.deltaTime) / 100);
                    this.animator.SetBool("Shot", true);
                    UnityEngine.Object.Instantiate(this.theShot, this.Gun.transform.position, this.Gun.transform.rotation);
                }
            }
        }
    }

    public virtual void lookAtEnemy()
    {
        if (Friend2.health > 0)
        {
            UnityEngine.Quaternion rotation = UnityEngine.Quaternion.LookRotation(this.closest.transform.position - this.transform.position);
            this.transform.rotation = UnityEngine.Quaternion.Slerp(this.transform.rotation, rotation, UnityEngine.Time.deltaTime * 10);
        }
    }

    public virtual UnityEngine.GameObject FindClosestEnemy()
    {
        UnityEngine.GameObject[] gos = null;
        // Untagged objects, such as dead EnemySoldat instances, are skipped; with no match,
        // closest keeps its last value.
        gos = UnityEngine.GameObject.FindGameObjectsWithTag("Enemy");
        float distance = Single.PositiveInfinity;
        UnityEngine.Vector3 position = this.transform.position;
        UnityEngine.GameObject go;
        UnityEngine.Vector3 diff;
        for (int i = 0; i < gos.Length; ++i)
        {
            go = gos[i];
            diff = go.transform.position - position;
            this.curDistance = diff.sqrMagnitude;
            if (!(this.curDistance >= distance))
            {
                this.closest = go;
                distance = this.curDistance;
            }
        }
        return this.closest;
    }

    /// <summary>
    /// Shared health of 20 goes down by 3 per explosion and 1 per bullet, so 7 explosions or 20
    /// bullets kill.
    /// </summary>
    public virtual void OnCollisionEnter(UnityEngine.Collision obj)
    {
        if ((obj.gameObject.tag == "Exp") && (Friend2.health > 0))
        {
            this.StartCoroutine(this.isHit());
            Friend2.health -= 3;
        }

        if ((obj.gameObject.tag == "Ammo") && (Friend2.health > 0))
        {
            this.StartCoroutine(this.isHit());
            Friend2.health--;
        }
    }

    public virtual System.Collections.IEnumerator isHit()
    {
        this.animator.SetBool("hited", true);
        yield return new UnityEngine.WaitForSeconds(0.1f);
        this.animator.SetBool("hited", false);
    }

    public virtual System.Collections.IEnumerator EndIt()
    {
        yield return new UnityEngine.WaitForSeconds(5);
        Team.Pl2 = false;
    }

    public virtual void Main()
    {
    }
}
