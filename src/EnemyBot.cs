/*
 * Drives a walking bomb enemy that sweeps a fan of raycasts for "Player" objects and walks to the
 * nearest one through a NavMeshAgent once it is alerted or is set as an attacker. Update refreshes
 * the target and distance, runs Radar only for non-attackers, follows, and blinks the Ball object
 * faster while following. The bot blows up, spawning both effects, either when it touches a player
 * or when its health reaches zero. Health can reach zero from damage or from the follow timer
 * passing 5 seconds, and only the zero-health path grants experience.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class EnemyBot : MonoBehaviour
{
    public bool Attaker;
    /// <summary>
    /// Value sent to the animator's "speed" parameter; it starts at 0 and becomes 1 after the first
    /// Follow.
    /// </summary>
    float Speed;
    public GameObject But;
    public Animator animator;
    int Health;
    public GameObject Exp;
    public GameObject ExpPc;
    NavMeshAgent agent;
    float curDistance;
    public GameObject closest;
    Boolean RadM;
    float Engl;
    public float MaxEngl;
    public float DetectDistance;
    Boolean FindP;
    float atract;
    Boolean atractB;
    RaycastHit hit;
    private float dist;
    private float dist2;
    /// <summary>
    /// Blink rate for Sign: 3 per second normally, 7 after Follow has run.
    /// </summary>
    private float TiSped;
    /// <summary>
    /// Seconds spent following; above 5, Follow sets Health to 0.
    /// </summary>
    public float Expls;
    public GameObject Ball;
    /// <summary>
    /// Blink timer: the ball is white below 2 and red above 2, and the timer wraps past 4.
    /// </summary>
    public float TimerS;
    // Start is called before the first frame update
    public virtual void Start()
    {
        Health = 5;
        animator = But.GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
    }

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
        // Same eight-ray fan and alert rules as the rolling enemy, but cast from 1 unit above the
        // pivot.
        Debug.DrawRay(transform.TransformPoint(new Vector3(0, 1, 0)), transform.TransformDirection(new Vector3(Engl, 0, DetectDistance)), Color.red);
        FindP = false;
        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 1, 0)), transform.TransformDirection(new Vector3(Engl, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
              
                FindP = true;
            }

        }

        Debug.DrawRay(transform.TransformPoint(new Vector3(0, 1, 0)), transform.TransformDirection(new Vector3(Engl * -1, 0, DetectDistance)), Color.red);
        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 1, 0)), transform.TransformDirection(new Vector3(Engl * -1, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
              
                FindP = true;
            }

        }

        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 1, 0)), transform.TransformDirection(new Vector3(Engl * -0.5f, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
              
                FindP = true;
            }
        }


        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 1, 0)), transform.TransformDirection(new Vector3(Engl * 0.5f, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
              
                FindP = true;
            }
        }

        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 1, 0)), transform.TransformDirection(new Vector3(Engl * -0.75f, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
              
                FindP = true;
            }
        }
        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 1, 0)), transform.TransformDirection(new Vector3(Engl * 0.75f, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
               
                FindP = true;
            }
        }
        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 1, 0)), transform.TransformDirection(new Vector3(Engl * -0.25f, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
               
                FindP = true;
            }
        }
        if (Physics.Raycast(transform.TransformPoint(new Vector3(0, 1, 0)), transform.TransformDirection(new Vector3(Engl * 0.25f, 0, DetectDistance)), out hit, DetectDistance))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
               
                FindP = true;
            }
        }
        // Here dist is the current frame's value, because Update computes it before calling Radar.
        if (FindP == true)
            if (atract < 1)
                if (dist <= 8)
                    atract += 10 * Time.deltaTime;
                else
                    atract += 7 * Time.deltaTime;
        if (atract >= 1) atractB = true;
        if (atract <= 0) atractB = false;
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
    public virtual void Update()
    {
        FindClosestEnemy();
        dist = closest == null ? Mathf.Infinity : Vector3.Distance(closest.transform.position, transform.position);
     
        // Attackers skip Radar, so their atractB is never set and they follow only through the
        // branch below.
        if (Attaker == false)
         Radar();

        if (Attaker == true)
        {
            Follow();
            // Resetting after Follow keeps an attacker's countdown from building up, because its
            // alerted branch never runs.
            Expls = 0;
        }
        // Sign runs before TiSped is reset, so it uses the rate left by the previous frame: 7 if
        // Follow ran, otherwise 3. At 3 per second a white–red cycle takes about 1.33 seconds; at
        // 7 it takes about 0.57.
        Sign();
        TiSped = 3;
        // Once alerted, the bot follows every frame, and its countdown runs out after 5 seconds.
        if (atractB == true)
        {

            Follow();
        }

        if (Health <= 0)
        {
            Instantiate(ExpPc, transform.position, transform.rotation);
            Instantiate(Exp, transform.position, transform.rotation);
            // Dying through zero health adds 20 experience and sets ScreenScript.XPB.
            ScreenScript.XP += 20;
            ScreenScript.XPB = true;
            Destroy(this.gameObject);
        }
    }

    public  virtual void followPlayer()
    {
        if (closest != null)
            agent.destination = (closest.transform.position);
    }

    public virtual void Follow()
    {
        // The animator receives Speed before it is assigned, so the first call sends 0.
        animator.SetFloat("speed", Speed); followPlayer();
        Speed = 1;
        Expls += 1 * Time.deltaTime;
        if (Expls > 5)
            Health = 0;
        TiSped = 7;
    }

    public virtual void OnCollisionEnter(Collision obj)
    {
        if (obj.gameObject.tag == ("Exp"))
            Health -= 2;
        if (obj.gameObject.tag == ("Ammo"))
            Health -= 1;
        // Touching a player destroys the bot at once without the health check in Update, so no
        // experience is granted.
        if (obj.gameObject.tag == ("Player"))
        {
            Instantiate(ExpPc, transform.position, transform.rotation);
            Instantiate(Exp, transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
    }

    public virtual void Sign()
    {
        TimerS += TiSped * Time.deltaTime;
        if (TimerS < 2)
            Ball.GetComponent<Renderer>().material.color = Color.white;
        if (TimerS > 2)
            Ball.GetComponent<Renderer>().material.color = Color.red;
        if (TimerS > 4)
            TimerS = 0;
    }
}
