/*
 * Drives one enemy soldier each frame. It finds the nearest "Player" and "Cover" objects and
 * sweeps a fan of rays to notice the player. From that it builds an attention value and chooses
 * between idling at its post, closing in, standing to fire or walking back. Non-attackers first
 * walk to the nearest cover and record where they stand as the post to return to; attackers chase
 * the player. Alert state is shared through ScreenScript's static engage and EngagePos, so a
 * soldier that sees the player or is hit pulls soldiers within 30 units into attention. On death
 * it drops loot, grants XP once, clears the alert and destroys itself after three seconds.
 */
using UnityEngine;
using System.Collections;
using System;


public class EnemySoldat : MonoBehaviour
{
    /// <summary>
    /// When set, destroying this soldier raises ScreenScript.Goal.
    /// </summary>
    public bool TargetEn;
    /// <summary>
    /// Chooses the branch in Update: true chases the player at all times, false runs the cover,
    /// post and patrol cycle.
    /// </summary>
    public bool Attacker;

    /// <summary>
    /// Subtracted from both ShotGun thresholds, so a larger value shortens the firing cycle.
    /// </summary>
    public float GunShut;
    /// <summary>
    /// Base for the random health rolled in Start.
    /// </summary>
    public float power;

    /// <summary>
    /// Seconds spent dead; the object is destroyed once this passes 3.
    /// </summary>
    float EndTim;

    public EnemySoldat()
    {
        // Start overwrites this with the rolled value, so 5 only holds before Start runs.
        this.Health = 5;
    }

    float followTop;
    float Health;
    public virtual void Start()
    {
        // The int overload excludes its upper bound, giving 10 to 19. followTop / 100 is the rate
        // per second at which folowT advances, so 10 takes 10 s per step and 19 about 5.3 s.
        this.followTop = UnityEngine.Random.Range(10, 20);
        // The float overload includes both ends, so power 2 gives 8 to 12 health.
        this.Health = UnityEngine.Random.Range(this.power + 6, this.power + 10);
        this.agent = this.GetComponent<UnityEngine.NavMeshAgent>();
        this.animator = this.GetComponent<UnityEngine.Animator>();
        // The int overload yields 0 or 1.
        this.animator.SetInteger("Rand", UnityEngine.Random.Range(0, 2));
        // Whole seconds from 6 to 10 to idle at the post before a turn.
        this.RandTime = UnityEngine.Random.Range(6, 11);
    }

    float speed;
    private UnityEngine.Animator animator;
    float curDistance;
    /// <summary>
    /// Last "Player" found; kept as is when a search finds none.
    /// </summary>
    public GameObject closest;

    UnityEngine.NavMeshAgent agent;
    /// <summary>
    /// Shared by every ray in Radar, so it holds only the last ray's hit.
    /// </summary>
    UnityEngine.RaycastHit hit;
    /// <summary>
    /// Sweep direction for Engl: true widens toward MaxEngl, false toward -MaxEngl.
    /// </summary>
    bool RadM;
    /// <summary>
    /// Sideways part of the ray direction; with DetectDistance as the forward part it sets how wide
    /// the fan spreads.
    /// </summary>
    float Engl;
    public float MaxEngl;
    public float DetectDistance;
    /// <summary>
    /// True for the current frame when any Radar ray hit the player.
    /// </summary>
    bool FindP;
    /// <summary>
    /// Scans every "Player"-tagged object and keeps the one with the smallest squared distance,
    /// which orders the same as true distance without a square root. A tie keeps the first one
    /// found. With no such object, closest keeps its previous value, which can be null, and that
    /// value is returned.
    /// </summary>
    public virtual UnityEngine.GameObject FindClosestEnemy()
    {
        UnityEngine.GameObject[] gos = null;
        gos = UnityEngine.GameObject.FindGameObjectsWithTag("Player");
        float distance = Single.PositiveInfinity;
        UnityEngine.Vector3 position =  this.transform.position;
        UnityEngine.GameObject go;
        UnityEngine.Vector3 diff;
        for (int i = 0; i < gos.Length; ++i)
        {
            go = gos[i];
            diff =  (go.transform.position - position);
            this.curDistance = diff.sqrMagnitude;
            if (!(this.curDistance >= distance))
            {
                this.closest = go;
                distance = this.curDistance;
            }
        }
        return (this.closest);
    }

    float curDistance2;
    public GameObject closest2;
    /// <summary>
    /// Same search as FindClosestEnemy but over "Cover"-tagged objects, storing into closest2 and
    /// curDistance2.
    /// </summary>
    public virtual UnityEngine.GameObject FindClosestCovert()
    {
        UnityEngine.GameObject[] gos = null;
        gos = UnityEngine.GameObject.FindGameObjectsWithTag("Cover");
        float distance = Single.PositiveInfinity;
        UnityEngine.Vector3 position =  this.transform.position;
        UnityEngine.GameObject go;
        UnityEngine.Vector3 diff;
        for (int i = 0; i < gos.Length; ++i)
        {
            go = gos[i];
            diff =  (go.transform.position - position);
            this.curDistance2 = diff.sqrMagnitude;
            if (!(this.curDistance2 >= distance))
            {
                this.closest2 = go;
                distance = this.curDistance2;
            }
        }
        return (this.closest2);
    }

    /// <summary>
    /// Attention level. It rises while the player is seen and drains slowly once the player is not;
    /// reaching 1 sets atractB, and dropping to 0 clears it.
    /// </summary>
    float atract;
    /// <summary>
    /// Whether the soldier is engaged; read by Update, AnimationF and LookAtPlayer.
    /// </summary>
    bool atractB;
    /// <summary>
    /// Sweeps eight rays fanned by Engl and its -1, -0.5, -0.25, 0.25, 0.5, 0.75 and -0.75
    /// fractions. FindP is true when any of them hits the player this frame.
    /// </summary>
    public virtual void Radar()
    {
        // Drawn from height 1.4 while the casts start at height 1, so the red line sits above the
        // tested rays.
        UnityEngine.Debug.DrawRay(this.transform.TransformPoint(new UnityEngine.Vector3(0, 1.4F, 0)), this.transform.TransformDirection(new UnityEngine.Vector3(this.Engl, 0, this.DetectDistance)), UnityEngine.Color.red);
        // Reset first so FindP reflects only this frame's rays.
        this.FindP = false;
        // Each ray runs along local forward with a share of Engl as its sideways part, and is cut
        // off at DetectDistance.
        if (UnityEngine.Physics.Raycast(this.transform.TransformPoint(new UnityEngine.Vector3(0, 1, 0)), this.transform.TransformDirection(new UnityEngine.Vector3(this.Engl, 0, this.DetectDistance)), out this.hit, this.DetectDistance))
        {
            if (this.hit.collider.gameObject.tag == "Player")
                this.FindP = true;
        } 

        if (UnityEngine.Physics.Raycast(this.transform.TransformPoint(new UnityEngine.Vector3(0, 1, 0)), this.transform.TransformDirection(new UnityEngine.Vector3(this.Engl * -1, 0, this.DetectDistance)), out this.hit, this.DetectDistance))
        {
            if (this.hit.collider.gameObject.tag == "Player")
                this.FindP = true;
        }

        if (UnityEngine.Physics.Raycast(this.transform.TransformPoint(new UnityEngine.Vector3(0, 1, 0)), this.transform.TransformDirection(new UnityEngine.Vector3(this.Engl * -0.5f, 0, this.DetectDistance)), out this.hit, this.DetectDistance))
        {
            if (this.hit.collider.gameObject.tag == "Player")
                this.FindP = true;
        }

        if (UnityEngine.Physics.Raycast(this.transform.TransformPoint(new UnityEngine.Vector3(0, 1, 0)), this.transform.TransformDirection(new UnityEngine.Vector3(this.Engl * 0.5f, 0, this.DetectDistance)), out this.hit, this.DetectDistance))
        {
            if (this.hit.collider.gameObject.tag == "Player")
                this.FindP = true;
        }

        if (UnityEngine.Physics.Raycast(this.transform.TransformPoint(new UnityEngine.Vector3(0, 1, 0)), this.transform.TransformDirection(new UnityEngine.Vector3(this.Engl * -0.75f, 0, this.DetectDistance)), out this.hit, this.DetectDistance))
        {
            if (this.hit.collider.gameObject.tag == "Player")
            {
                this.FindP = true;
                // Only this ray clears LookHit, ending the extra LookAtPlayer call that an Ammo
                // hit turned on.
                this.LookHit = false;
            }
        }

        if (UnityEngine.Physics.Raycast(this.transform.TransformPoint(new UnityEngine.Vector3(0, 1, 0)), this.transform.TransformDirection(new UnityEngine.Vector3(this.Engl * 0.75f, 0, this.DetectDistance)), out this.hit, this.DetectDistance))
        {
            if (this.hit.collider.gameObject.tag == "Player")
                this.FindP = true;
        }

        if (UnityEngine.Physics.Raycast(this.transform.TransformPoint(new UnityEngine.Vector3(0, 1, 0)), this.transform.TransformDirection(new UnityEngine.Vector3(this.Engl * -0.25f, 0, this.DetectDistance)), out this.hit, this.DetectDistance))
        {
            if (this.hit.collider.gameObject.tag == "Player")
                this.FindP = true;
        }

        if (UnityEngine.Physics.Raycast(this.transform.TransformPoint(new UnityEngine.Vector3(0, 1, 0)), this.transform.TransformDirection(new UnityEngine.Vector3(this.Engl * 0.25f, 0, this.DetectDistance)), out this.hit, this.DetectDistance))
        {
            if (this.hit.collider.gameObject.tag == "Player")
                this.FindP = true;
        }
        // Attention builds faster up close. At dist 12 it gains 7 per second and reaches 1 in
        // about 0.14 s; within 8 it gains 10 per second and takes 0.1 s. The last step can
        // overshoot above 1.
        if (this.FindP && !(this.atract >= 1))
        {
            if (!(this.dist <= 8))
            {
                this.atract += 7 * UnityEngine.Time.deltaTime;
            }
            else
            {
                this.atract += 10 * UnityEngine.Time.deltaTime;
            }
        }
        if (!(this.atract < 1))
        {
            this.atractB = true;
        }

        // An atractB set elsewhere while atract is still 0 is cleared here, so it lasts only until
        // this call.
        if (!(this.atract > 0))
        {
            this.atractB = false;
        }
        // While unengaged, Engl swings by 3 per call, not per second, between -MaxEngl and
        // MaxEngl. The bound is checked before the step, so Engl can pass the bound by less than 3
        // before it reverses.
        if (!this.atractB)
        {
            if (this.RadM)
            {
                if (!(this.Engl >= this.MaxEngl))
                {
                    this.Engl += 3;
                }
                else
                {
                    this.RadM = false;
                }
            }
            else
            {
                if (!(this.Engl <= -this.MaxEngl))
                {
                    this.Engl -= 3;
                }
                else
                {
                    this.RadM = true;
                }
            }
        }
        else
        {
            // Engaged: every ray points straight ahead. Attention drains 0.1 per second while the
            // player is out of sight, so from 1 it takes about 10 s to lapse.
            this.Engl = 0;
            if (!this.FindP)
            {
                this.atract -= 0.1F * UnityEngine.Time.deltaTime;
            }
        }
    }

    public virtual void AnimationF()
    {
        if (this.atractB)
        {
            this.animator.SetBool("Atract", true);
        }
        else
        {
            this.animator.SetBool("Atract", false);
        }

        this.animator.SetFloat("Speed", this.speed);

        // Nothing in this class sets isDead back to false.
        if (!(this.Health > 0))
        {
            this.animator.SetBool("isDead", true);
        }
    }

    public virtual void LookAtPlayer()
    {
        // Turns only while engaged and within 30 units. Slerp with deltaTime * 10 covers a share
        // of the remaining angle each frame rather than turning at a fixed rate.
        if (this.atractB && !(this.dist >= 30))
        {
            UnityEngine.Quaternion rotation =  UnityEngine.Quaternion.LookRotation(this.closest.transform.position - this.transform.position);
            this.transform.rotation = UnityEngine.Quaternion.Slerp(this.transform.rotation, rotation, UnityEngine.Time.deltaTime * 10);
        }
    }

    public virtual void followPlayer()
    {
        // With no target yet it only searches; the destination is set on a later call.
        if (this.closest == null)
        {
            this.FindClosestEnemy();
        } 
        else
        {
            // The destination is only set while alive and already moving. Update sets speed after
            // these calls, so the speed checked here is the one from an earlier frame.
            if (!(this.Health <= 0) && !(this.speed <= 0))
            {
                this.agent.destination =  this.closest.transform.position;
            }
        }
    }

    public virtual void followCovert()
    {
        if (this.closest2 == null)
        {
            this.FindClosestEnemy();
        } 
        else
        {
            if (!(this.Health <= 0) && !(this.speed <= 0))
            {
                this.agent.destination =  this.closest2.transform.position;
                // A 0.5 stopping distance brings the agent right up to the cover rather than
                // stopping short.
                this.agent.stoppingDistance = 0.5f;
            }
        }
    }

    /// <summary>
    /// Heads back to StarP, the post recorded while folowT was 1.
    /// </summary>
    public virtual void GoBack()
    {
        if (!(this.Health <= 0))
        {
            this.agent.destination =  this.StarP;
        }
    }
    /// <summary>
    /// dist is the distance to closest and dist2 the distance to StarP. Both are updated at the end
    /// of Update's alive branch, so the decisions made earlier in a frame use the previous frame's
    /// values.
    /// </summary>
    float dist;
    float dist2;
    UnityEngine.Vector3 StarP;
    /// <summary>
    /// folowTime accumulates, and folowT is its whole part, which stops growing at 2: 0 means
    /// walking to cover, 1 recording the post, 2 post fixed.
    /// </summary>
    float folowTime;
    int folowT;

    /// <summary>
    /// Seconds idled at the post since the last turn.
    /// </summary>
    float timer;
    /// <summary>
    /// Set by an Ammo hit; while true, Update calls LookAtPlayer an extra time each frame.
    /// </summary>
    bool LookHit;
    float RandTime;
    public virtual void Update()
    {
        this.AnimationF();
        // Both searches run every frame, so a new nearest player or cover is picked up as
        // positions change.
        this.FindClosestEnemy();
        this.FindClosestCovert();
        if (this.Attacker)
        {
            this.followPlayer();
            // Attackers run at 3x speed; the alive branch sets 2x for the others.
            this.agent.speed = this.speed * 3;
        }

        if (!this.Attacker)
        {
            // Growth stops once folowT reaches 2, leaving the post fixed.
            if (this.folowT < 2)
            {
                this.folowTime += (this.followTop / 100) * UnityEngine.Time.deltaTime;
                this.folowT = (int)this.folowTime;
            }

            if (this.folowT == 0) 
            {
                this.followCovert();
            }

            if (this.folowT == 1)
            {
                // Repeated on each frame of phase 1, so StarP ends up wherever the soldier stands
                // when phase 2 begins.
                this.StarP = this.transform.position;
            }
        }

        if (!(this.Health <= 0))
        {
            // A global alert raised within 30 units of this soldier engages it as well.
            if (ScreenScript.engage && !(UnityEngine.Vector3.Distance(ScreenScript.EngagePos, this.transform.position) >= 30))
            {
                this.atractB = true;
            }

            if (this.LookHit)
            {
                this.LookAtPlayer();
            }
            if (this.atractB)
            {
                // Skipped in phase 1, where StarP is still being recorded from the current
                // position.
                if (this.folowT != 1)
                {
                    this.followPlayer();
                    this.followPlayer();
                    this.speed = 1;
                }


                if (this.FindP)
                {
                    // Seeing the player raises the global alert at the player's position, which
                    // engages other soldiers nearby.
                    ScreenScript.engage = true;
                    ScreenScript.EngagePos = this.closest.transform.position;
                    if (!(this.dist > 10))
                    {
                        // shotB is set after ShotGun, so a shot can spawn only from the second
                        // frame in range onward.
                        this.ShotGun();
                        this.shotB = true;
                    }
                }
                else
                {
                    this.shotB = false;
                    this.animator.SetBool("Shot", false);
                }

                // Between 10 and 30 units it closes in; under 10 with the player in sight it halts
                // to shoot; beyond 30 it halts. At exactly 10 or 30, speed keeps its previous
                // value.
                if (!(this.dist >= 30) && !(this.dist <= 10))
                {
                    this.speed = 1;
                }
                else
                {
                    if (!(this.dist >= 10))
                    {
                        if (this.FindP)
                        {
                            this.speed = 0;
                        }
                    }
                    else
                    {
                        if (!(this.dist <= 30))
                        {
                            this.speed = 0;
                        }
                    }
                }
            }
            else
            {
                // Not engaged: it moves back to the post, and once within 0.5 of it, idles and
                // turns every RandTime seconds.
                if (this.folowT != 0)
                {
                    this.GoBack();
                }

                if (!(this.dist2 <= 0.5f))
                {
                    this.speed = 1;
                }
                else
                {
                    this.speed = 0;
                    this.timer += 1 * UnityEngine.Time.deltaTime;
                    if (!(this.timer <= this.RandTime))
                    {
                        // Torning re-rolls RandTime when it ends, so the next wait can differ.
                        this.StartCoroutine(this.Torning());
                        this.timer = 0;
                    }
                }
            }

            // Radar runs right after this and sets atractB again while atract is at least 1, so
            // this drop only holds once attention has drained below 1.
            if (!(this.dist <= 30))
            {
                this.atractB = false;
            }

            this.Radar();
            this.LookAtPlayer();
            this.dist2 = UnityEngine.Vector3.Distance(this.StarP, this.transform.position);
            // With no "Player"-tagged object ever found, the player counts as out of reach.
            this.dist = this.closest == null ? Single.PositiveInfinity : UnityEngine.Vector3.Distance(this.closest.transform.position, this.transform.position);
            if (!this.Attacker)
                this.agent.speed = this.speed * 2;
        }
        else
        {
            // This branch runs every frame until destruction; Adding and XPAD guard themselves, so
            // the drops and the XP happen once.
            this.animator.SetBool("isDead", true);
            this.speed = 0;
            // Once untagged, the soldier no longer matches any tag search, such as the "Enemy"
            // search in Friend1 and Friend2.
            this.gameObject.tag = "Untagged";
            this.Adding();
            this.XPAD();
            EndTim += 1 * UnityEngine.Time.deltaTime;
            // Destroy takes effect at the end of the frame, so Update does not run again and Goal
            // is raised once.
            if (EndTim  > 3)
            {
                UnityEngine.Object.Destroy(this.gameObject);
                if (TargetEn)
                    ScreenScript.Goal++;

            }

            // Cleared on every dead frame, so a dying soldier ends the shared alert for all
            // soldiers.
            ScreenScript.engage = false;
        }
    }
    /// <summary>
    /// Each soldier's own flag, so that its XP is granted once although its death lasts several
    /// frames.
    /// </summary>
    public bool XPBO;
    public virtual void XPAD()
    {
        if (!this.XPBO)
        {
            ScreenScript.XP += 100;
            ScreenScript.XPB = true;
            this.XPBO = true;
        }
    }
    bool shotB;
    public GameObject theShot;
    float GunTime;
    public GameObject Gun;
    public virtual void OnCollisionEnter(UnityEngine.Collision obj)
    {
        // An explosion costs 20 health. With power at most 10 the rolled health is at most 20, so
        // one explosion kills.
        if (obj.gameObject.tag == "Exp")
        {
            this.Health -= 20;
            this.StartCoroutine(this.isHit());
            ScreenScript.engage = true;
            if (this.closest != null)
                ScreenScript.EngagePos = this.closest.transform.position;
        }

        // A bullet costs 1 and engages the soldier at once; a soldier with 8 health takes 8 hits.
        if (obj.gameObject.tag == "Ammo")
        {
            this.atractB = true;
            this.LookHit = true;
            this.Health -= 1;
            this.StartCoroutine(this.isHit());
            ScreenScript.engage = true;
            if (this.closest != null)
                ScreenScript.EngagePos = this.closest.transform.position;
        }
        if (obj.gameObject.tag == "Cover")
        {
            // Touching cover moves the soldier to phase 1.
            this.folowT = 1;
        }
    }

    /// <summary>
    /// Raises the alert like a sighting and pulses the animator's isHit flag for 0.1 s.
    /// </summary>
    public virtual System.Collections.IEnumerator isHit()
    {
        
        ScreenScript.engage = true;
        if (this.closest != null)
            ScreenScript.EngagePos = this.closest.transform.position;
        this.animator.SetBool("isHit", true);
        yield return new UnityEngine.WaitForSeconds(0.1F);
        this.animator.SetBool("isHit", false);
    }

    public virtual System.Collections.IEnumerator Torning()
    {
        this.animator.SetBool("torn", true);
        // With RandTime from 6 to 10, the turn flag stays on for 0.4 to about 0.67 s.
        yield return new UnityEngine.WaitForSeconds(this.RandTime / 15);
        this.animator.SetBool("torn", false);
        this.RandTime = UnityEngine.Random.Range(6, 11);
    }

    public virtual void ShotGun()
    {
        // GunTime climbs 20 per second and wraps once past 15 - GunShut; a shot spawns on each
        // frame it sits above 14.5 - GunShut. With GunShut 0 the cycle lasts 0.75 s and the window
        // 0.025 s, about one or two frames at 60 fps. GunShut 5 shortens the cycle to 0.5 s.
        this.GunTime += 20 * UnityEngine.Time.deltaTime;
        if (!(this.GunTime <= 15 - this.GunShut))
        {
            this.GunTime = 0;
        }

        if (this.shotB && !(this.GunTime <= 14.5F - this.GunShut))
        {
            // Shot stays true until Update clears it when the player is out of sight.
            this.animator.SetBool("Shot", true);
            UnityEngine.Object.Instantiate(this.theShot, this.Gun.transform.position, this.Gun.transform.rotation);
        }
    }

    /// <summary>
    /// 0 drops Plastic, 1 drops MoneyGM, 2 drops both.
    /// </summary>
    public int RandAdd;

    bool Add;
    public GameObject Plastic;
    public GameObject MoneyGM;


    public virtual void Adding()
    {
        // Add is set after the first call whatever was rolled, so the loot roll happens only once.
        if (!Add)
        {
            RandAdd = UnityEngine.Random.Range(0, 3);
            if (RandAdd == 0)
            {
                UnityEngine.Object.Instantiate(Plastic, this.transform.position, this.Gun.transform.rotation);
            }
            if (RandAdd == 1)
            {
                UnityEngine.Object.Instantiate(MoneyGM, this.transform.position, this.Gun.transform.rotation);
            }

            if (RandAdd == 2)
            {
                UnityEngine.Object.Instantiate(Plastic, this.transform.position, this.Gun.transform.rotation);
                UnityEngine.Object.Instantiate(MoneyGM, this.transform.position, this.Gun.transform.rotation);
            }


        }
    
        Add = true;
    
    }

    public virtual void Main()
    {
    }
}
