/*
 * Drives a wheeled enemy that patrols from its spawn point, sweeps a fan of raycasts for objects
 * tagged "Player", and, once alerted, chases and shoots the nearest one through a NavMeshAgent.
 * Each Update refreshes the target with FindClosestEnemy, runs Radar to raise or decay the alert
 * level, and turns toward the target. It then recomputes the distances that the next frame's
 * movement and firing decisions read. Collisions lower health, and at zero health the enemy drops
 * pickups once, spawns an effect, grants experience through ScreenScript and destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class EnemyBall : MonoBehaviour
{
    /// <summary>
    /// When true, Update forces the alert level to 1.1 and follows the target every frame, and the
    /// enemy is not stopped for being more than 30 units away.
    /// </summary>
    public bool Attaker;
    /// <summary>
    /// Shortens the firing cycle in ShotGun, whose timer wraps once it passes 10 minus this value.
    /// </summary>
    public float shotN;
    /// <summary>
    /// Start rolls health between this value plus 4 and plus 8, so HealthU 2 gives 6 to 10.
    /// </summary>
    public float HealthU;
    float Health = 5;
    private float speed;
    NavMeshAgent agent;
    RaycastHit hit;
    private Boolean RadM;
    /// <summary>
    /// Sideways offset of the radar rays in local units; it sweeps by 3 per frame and is zeroed
    /// while alerted, so all rays then point straight ahead.
    /// </summary>
    float Engl;
    public float MaxEngl;
    public float DetectDistance;
    bool FindP;
    /// <summary>
    /// Alert level: it rises while the player is seen, latches atractB at 1 and clears it at 0.
    /// When the player is unseen it decays by 0.1 per second, so a level of 1 takes 10 seconds to
    /// fade.
    /// </summary>
    public float atract;
    bool atractB;
    float curDistance;
    public GameObject closest;
    /// <summary>
    /// Distance to the target, computed at the end of the previous Update; infinity when there is
    /// no target.
    /// </summary>
    private float dist;
    /// <summary>
    /// Distance from the spawn point StarP, used to decide when the return trip is finished.
    /// </summary>
    private float dist2;
    private Vector3 StarP;
    /// <summary>
    /// Seconds spent idle at the spawn point; every 8 seconds a random turn is started.
    /// </summary>
    private float timer;
    public GameObject ExpPc;
    public GameObject Whils;
    private bool shotB;
    public GameObject theShot;
    float GunTime;
    public GameObject Gun;

    /// <summary>
    /// Set after the first drop so that pickups are spawned only once.
    /// </summary>
    bool Add;
    public GameObject Energy;
    public GameObject Plastic;
    // Start is called before the first frame update
    public virtual void Start()
    {
        Health = UnityEngine.Random.Range(HealthU + 4, HealthU + 8);
        StarP = transform.position;
        agent = GetComponent<NavMeshAgent>();
    }
    
   /// <summary>
   /// Compares squared distances to avoid square roots; when no object is tagged "Player", closest
   /// keeps its previous value.
   /// </summary>
   public virtual GameObject FindClosestEnemy()
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Player");
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            curDistance = diff.sqrMagnitude; 
            if (curDistance < distance)
            {
                closest = go;
                distance = curDistance;
            }
        }
        return closest;
    }

    public virtual void Radar()
    {
        Debug.DrawRay(transform.TransformPoint(new Vector3(0, 0.5F, 0)), transform.TransformDirection(new Vector3(Engl, 0, DetectDistance)), Color.red);
        // FindP is true when any ray of the fan hits the player this frame.
        FindP = false;
        // Each ray starts 0.5 above the pivot and points along local forward by DetectDistance,
        // shifted sideways by Engl times 1, -1, ±0.5, ±0.75 or ±0.25, giving eight rays across the
        // fan. Only the first collider hit counts, so anything in between blocks sight.
        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 0.5F, 0)), transform.TransformDirection(new Vector3(Engl, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
               
                FindP = true;
            }
            
        }

        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 0.5F, 0)), transform.TransformDirection(new Vector3(Engl * -1, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
               
                FindP = true;
            }
        }

        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 0.5F, 0)), transform.TransformDirection(new Vector3(Engl * -0.5f, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
               
                FindP = true;
            }
        }
        

        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 0.5F, 0)), transform.TransformDirection(new Vector3(Engl * 0.5f, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
               
                FindP = true;
            }
        }
        
        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 0.5F, 0)), transform.TransformDirection(new Vector3(Engl * -0.75f, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
               
                FindP = true;
            }
        }
        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 0.5F, 0)), transform.TransformDirection(new Vector3(Engl * 0.75f, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
               
                FindP = true;
            }
        }
        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 0.5F, 0)), transform.TransformDirection(new Vector3(Engl * -0.25f, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
             
                FindP = true;
            }
        }
        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 0.5F, 0)), transform.TransformDirection(new Vector3(Engl * 0.25f, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
                FindP = true;
            }
        }
        // Uses dist from the previous Update: within 8 units the level climbs 10 per second,
        // reaching 1 from 0 in 0.1 seconds; otherwise it climbs 7 per second, about 0.14 seconds.
        if (FindP == true)
            if (atract < 1)
                if (dist <= 8)
                    atract += 10 * Time.deltaTime;
                else
                    atract += 7 * Time.deltaTime;
        if (atract >= 1) atractB = true;
        if (atract <= 0) atractB = false;
        // While not alerted, the fan sweeps back and forth between -MaxEngl and MaxEngl, reversing
        // at each limit; with MaxEngl 30, one pass takes about 20 frames.
        if (atractB == false)
        {
            if (RadM == true)
            {
                if (Engl < MaxEngl)
                    Engl += 3;
                else
                    RadM = false;
            }
            else
            {
                if (Engl > -MaxEngl)
                    Engl -= 3;
                else
                    RadM = true;
            }
        }
        else
        {
            if (FindP == false)
                atract -= 0.1f * Time.deltaTime;
            Engl = 0;
        }
    }
    public virtual void AnimationF()
    {
        // Spins the wheel object 30 degrees per frame while moving, so the spin rate follows the
        // frame rate.
        if (speed >0)
        Whils.transform.Rotate(new Vector3(0, -30, 0));
    }
    public virtual void LookAtPlayer()
    {
        if (atractB == true && closest != null)
        {
            Quaternion rotation = Quaternion.LookRotation(closest.transform.position - transform.position);
            // Slerping by five times deltaTime turns a fraction of the remaining angle each frame,
            // easing toward the target.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 5);
        }
    }

    public virtual void followPlayer()
    {

        // With no target, this call only searches; the destination is set on a later call once
        // closest is known.
        if (closest == null)
            FindClosestEnemy();
        else if (Health > 0)
            agent.destination = (closest.transform.position);
    }

    public virtual void GoBack()
    {
        if (Health > 0)
            agent.destination = (StarP);
    }

    public virtual void Update()
    {
        if (Attaker ==true)
        {

            // A value of 1.1 stays above 1, so Radar keeps atractB latched.
            atract = 1.1f;
            followPlayer();
            if (dist > 10)
                speed = 3;
        }
        AnimationF();
        if (Health >0)
        {
            if (atractB == true)
            {
                followPlayer();
                if (FindP == true)
                {
                    // shotB is set only after ShotGun, so the first frame the player is seen just
                    // advances the gun timer.
                    if (dist <= 10)
                    {
                        ShotGun();
                        shotB = true;
                    }
                }
                else
                {
                    shotB = false;
                }

                // Between 10 and 30 units it drives at 3; under 10 it stops and fires; beyond 30 a
                // non-attacker stops. At exactly 10 or 30 no branch matches and speed keeps its
                // previous value.
                if (dist < 30 && dist > 10)
                    speed = 3;
                else
                  if (dist < 10)
                    speed = 0;
                else 
                   if (dist > 30 && Attaker == false)
                    speed = 0;
            }
            else
            {
                GoBack();
                // Drives home until within 0.5 units of StarP, then idles and counts toward the
                // next random turn.
                if (dist2 > 0.5)
                    speed = 3;
                else
                {
                    speed = 0;
                    timer += 1 * Time.deltaTime;
                    if (timer > 8)
                    { StartCoroutine(Torning()); timer = 0;  }
                }
            }
            
            // Radar, called next, sets atractB back to true while atract is still at least 1, so
            // this only sticks once the level has decayed below 1.
            if (dist > 30)
              atractB = false;
           
           
            FindClosestEnemy();
            Radar();
            LookAtPlayer();
            // Distances are refreshed after the movement decisions, so the next frame acts on
            // these values.
            dist2 = Vector3.Distance(StarP, transform.position);
            dist = closest == null ? Mathf.Infinity : Vector3.Distance(closest.transform.position, transform.position);
            // The agent runs at twice the chosen speed, so 3 gives 6.
            agent.speed = speed * 2;

        }
        else
        {
            Adding();
            // The tag is cleared here because Destroy only removes the object at the end of the
            // frame.
            this.gameObject.tag = "Untagged";
            Instantiate(ExpPc, transform.position, transform.rotation);
            ScreenScript.XP += 60;
            ScreenScript.XPB = true;
            Destroy(this.gameObject);
        }
    }

    public virtual void OnCollisionEnter(Collision obj)
    {
        if (obj.gameObject.tag == ("Exp"))
            Health -= 3;
        if (obj.gameObject.tag == ("Ammo"))
        { atractB = true; LookAtPlayer(); Health -= 1; }
    }

    public virtual IEnumerator Torning()
    {
        // Turns by a random whole number from 20 to 99 degrees, since the integer overload of
        // Range excludes its maximum.
        transform.Rotate(new Vector3(0, UnityEngine.Random.Range(20, 100), 0));
        yield return new WaitForSeconds(0.2F);
        transform.Rotate(new Vector3(0, 0, 0));
    }

    public virtual void ShotGun()
    {
        // GunTime climbs 20 per second and wraps above 10 - shotN; a shot spawns on every frame
        // where it exceeds 9.5 - shotN. With shotN 0, a cycle lasts 0.5 seconds and the firing
        // window is its last 0.025 seconds, so a high frame rate can spawn more than one shot per
        // cycle.
        GunTime += 20 * Time.deltaTime;
        if (GunTime > 10-shotN)
            GunTime = 0;

        if (shotB == true && GunTime > 9.5 - shotN)
        {
            Instantiate(theShot, Gun.transform.position, Gun.transform.rotation);
        }
    }

    public virtual void Adding()
    {
        if (Add == false)
        {
            // Three Energy and two Plastic pickups appear at the enemy's position, all with the
            // gun's rotation.
            Instantiate(Energy, transform.position, Gun.transform.rotation);
            Instantiate(Energy, transform.position, Gun.transform.rotation);
            Instantiate(Energy, transform.position, Gun.transform.rotation);
            Instantiate(Plastic, transform.position, Gun.transform.rotation);
            Instantiate(Plastic, transform.position, Gun.transform.rotation);
        }
        Add = true;
    }
}
