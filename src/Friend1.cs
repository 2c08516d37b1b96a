/*
 * Drives one allied squad member through a NavMeshAgent. It follows a "target" object matched to
 * the number in its own name, turns to chase the nearest "Enemy" once one comes within AtractDist,
 * and stops to fire when a short forward ray confirms an enemy within half that range. health,
 * speed and Player are static, so every Friend1 instance shares them. Firing drains
 * ScreenScript.battery and only happens while CameraS.Move is set. On death, Team.Pl1 is cleared
 * after 5 s and the object is deactivated after 6 s.
 */
using UnityEngine;
using System.Collections;
using System;

public class Friend1 : MonoBehaviour
{
    public int PlayCop;

    public Animator animator;

    public GameObject target;

    public GameObject ShotP;

    /// <summary>
    /// Static: the number parsed from the name in Start, shared by all instances.
    /// </summary>
    public static int Player;

    public Friend1()
    {
    }

    public virtual void Start()
    {
        Friend1.health = 20;
        // Drops the first six characters of the name and parses the rest, so a seven-character
        // name ending in 7 gives 7; int.Parse throws if the rest is not an integer.
        this.str = this.gameObject.name.Substring(6);
        Friend1.Player = int.Parse(this.str);
        this.agent = this.GetComponent<UnityEngine.NavMeshAgent>();
        this.animator = this.GetComponent<UnityEngine.Animator>();
        this.Go = true;
        // The follow target is looked up by name from that number, so the scene needs an object
        // named "target" followed by the same digits.
        this.target = UnityEngine.GameObject.Find("target" + Friend1.Player);
        this.ShotP = UnityEngine.GameObject.Find("ShotPn0");
    }

    UnityEngine.NavMeshAgent agent;
    float dist;
    /// <summary>
    /// Static, and set by Animations and Update; in this class it feeds only the animator's Speed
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
    /// Range within which an enemy is chased; half of it is where aiming and the fire check begin.
    /// </summary>
    public float AtractDist;

    float EnmDist;
    public static int health;
    public virtual void Update()
    {
        if (Friend1.health > 0)
        {
            UnityEngine.RaycastHit hit;
            hit = new UnityEngine.RaycastHit();
            this.FindClosestEnemy();
            this.Animations();
            // With no "Enemy"-tagged object found, no enemy is in range.
            this.EnmDist = this.closest == null ? Single.PositiveInfinity : UnityEngine.Vector3.Distance(this.closest.transform.position, this.transform.position);
            UnityEngine.Debug.DrawRay(this.transform.TransformPoint(new UnityEngine.Vector3(0, 1, 0)), this.transform.TransformDirection(new UnityEngine.Vector3(0, 0, 5)), UnityEngine.Color.red);
            // With AtractDist 40, it chases below 40, turns and casts below 20, and fires only
            // when the 5-unit ray hits an "Enemy".
            if (!(this.EnmDist >= this.AtractDist))
            {
                this.followEnemy();
                if (!(this.EnmDist >= this.AtractDist / 2))
                {
                    this.lookAtEnemy();
                    // If the ray hits nothing, the previous destination and stopping distance are
                    // kept.
                    if (UnityEngine.Physics.Raycast(this.transform.TransformPoint(new UnityEngine.Vector3(0, 1, 0)), this.transform.TransformDirection(new UnityEngine.Vector3(0, 0, 5)), out hit, 5))
                    {
                        if ((hit.collider.gameObject.tag == "Enemy") && !(this.EnmDist >= this.AtractDist / 2))
                        {
                            this.lookAtEnemy();
                            Friend1.speed = 0;
                            // shotB is set after ShotGun, so firing begins on the next qualifying
                            // frame.
                            this.ShotGun();
                            this.shotB = true;
                            // Holds the agent up to 20 units short of the enemy while firing.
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

        // Runs every frame after death, starting new EndIt and DestR coroutines each time; the
        // first EndIt frees the team slot, and Team's deactivation stops the rest.
        if (Friend1.health <= 0)
        {
            Friend1.speed = 0;
            this.animator.SetBool("IsDead", true);
            this.StartCoroutine(this.EndIt());
            this.gameObject.tag = "Untagged";
            this.StartCoroutine(this.DestR());
        }
    }

    /// <summary>
    /// Deactivation waits 6 s, one second after EndIt, so the team slot is released first.
    /// </summary>
    public virtual System.Collections.IEnumerator DestR()
    {
        yield return new UnityEngine.WaitForSeconds(6);
        this.gameObject.SetActiveRecursively(false);
    }

    public virtual void followPlayer()
    {
        if (Friend1.health > 0)
        {
            this.agent.destination = this.target.transform.position;
        }
    }

    public virtual void followEnemy()
    {
        if (Friend1.health > 0)
        {
            this.agent.destination = this.closest.transform.position;
        }
    }

    public virtual void Animations()
    {
        if (this.Go && Friend1.health > 0)
        {
            this.dist = UnityEngine.Vector3.Distance(this.target.transform.position, this.transform.position);
            this.animator.SetFloat("Speed", Friend1.speed);
            // Speed changes per frame, not per second. Beyond 20 units it ramps up by 0.1 toward
            // 1. Between 0.5 and 20 it rises by 0.1 while below 0.5 and falls by 0.01 while above,
            // settling near 0.5. Within 0.5 it snaps to 0.
            if (!(this.dist <= 20) && !(Friend1.speed >= 1))
            {
                Friend1.speed += 0.1f;
            }

            if (!(this.dist <= 0.5f) && !(this.dist >= 20))
            {
                if (!(Friend1.speed >= 0.5f))
                {
                    Friend1.speed += 0.1f;
                }
                else
                {
                    Friend1.speed -= 0.01f;
                }
            }

            if (!(this.dist >= 0.5f) && !(Friend1.speed <= 0))
            {
                Friend1.speed = 0;
            }

            // Crouch needs Colliders.touch and a near standstill; any speed above 0.1 clears the
            // shared touch flag and the pose.
            if (Colliders.touch && !(Friend1.speed >= 0.1f))
            {
                this.animator.SetBool("Crouch", true);
            }
            if (!(Friend1.speed <= 0.1f))
            {
                Colliders.touch = false;
                this.animator.SetBool("Crouch", false);
            }

            // Any speed above 0 resets stopTime in the next block, so the timer only accumulates
            // at speed 0 or below, and Stopt needs 3 s fully stopped.
            if (!(Friend1.speed >= 0.1f))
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

            if (!(Friend1.speed <= 0))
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
            // GunTime climbs 20 per second and wraps above 4, a 0.2 s cycle. Shots spawn on each
            // frame it is above 2, about half of every cycle. Those frames drain the battery by
            // 0.005 per second of firing.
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
        if (Friend1.health > 0)
        {
            UnityEngine.Quaternion rotation = UnityEngine.Quaternion.LookRotation(this.closest.transform.position - this.transform.position);
            this.transform.rotation = UnityEngine.Quaternion.Slerp(this.transform.rotation, rotation, UnityEngine.Time.deltaTime * 10);
        }
    }

    public virtual UnityEngine.GameObject FindClosestEnemy()
    {
        UnityEngine.GameObject[] gos = null;
        // Objects untagged on death, as EnemySoldat does, drop out of this search; with none
        // found, closest keeps its last value.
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
    /// An explosion costs 3 and a bullet 1 of the shared 20 health, so 20 bullets or 7 explosions
    /// kill.
    /// </summary>
    public virtual void OnCollisionEnter(UnityEngine.Collision obj)
    {
        if ((obj.gameObject.tag == "Exp") && (Friend1.health > 0))
        {
            this.StartCoroutine(this.isHit());
            Friend1.health -= 3;
        }

        if ((obj.gameObject.tag == "Ammo") && (Friend1.health > 0))
        {
            this.StartCoroutine(this.isHit());
            Friend1.health--;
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
        Team.Pl1 = false;
    }

    public virtual void Main()
    {
    }
}
