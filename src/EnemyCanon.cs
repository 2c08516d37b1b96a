/*
 * Drives a stationary turret that finds the nearest "Player" object and turns its ball toward it
 * when within 15 units. It fires when a 20-unit ray along the ball's forward axis hits that player
 * first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class EnemyCanon : MonoBehaviour
{
    float curDistance;
    public GameObject closest;
    private float dist;
    private float dist2;
    public bool findPl;
    public GameObject ball;
    private bool shotB;
    public GameObject theShot;
    float GunTime;
    public GameObject Gun;
    public virtual void Start()
    {
        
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

    public virtual void ShotGun()
    {
        GunTime += 20 * Time.deltaTime;
        // GunTime climbs 20 per second and wraps above 20, so a cycle lasts about one second;
        // shots spawn on frames where it is above 19.5, the last 0.025 seconds of each cycle.
        if (GunTime > 20)
            GunTime = 0;

        if (shotB == true && GunTime > 19.5)
        {
            Instantiate(theShot, Gun.transform.position, Gun.transform.rotation);
        }
    }

    public virtual void LookAtPlayer()
    {

        // Requires closest to be set; Update calls this only when dist is below 15, which cannot
        // happen while closest is null.
        Quaternion rotation = Quaternion.LookRotation(closest.transform.position - ball.transform. position);
        ball.transform.rotation = Quaternion.Slerp(ball.transform.rotation, rotation, Time.deltaTime * 5);

    }
    public virtual void Update()
    {

        FindClosestEnemy(); 
        dist = closest == null ? Mathf.Infinity : Vector3.Distance(closest.transform.position, transform.position);

        Debug.DrawRay(ball.transform.TransformPoint(new Vector3(0, 0, 0)), ball.transform.TransformDirection(new Vector3(0, 0, 20)), Color.red);
        RaycastHit hit = new RaycastHit();
        // findPl is true only when the first collider along the ray is tagged "Player", so any
        // object in between blocks firing.
        if (Physics.Raycast(ball.transform.TransformPoint(new Vector3(0, 0, 0)), ball.transform.TransformDirection(new Vector3(0, 0,  20)), out hit, 20))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
             
                findPl = true;
            }
            else
                findPl = false;

        }
        else
        {
            findPl = false;
        }

        if (dist < 15)

        {
            LookAtPlayer();
            if (findPl == true)
            {
                ShotGun();
                // shotB is set only after the first ShotGun call, so firing starts from the next
                // frame.
                shotB = true;
            }
        }
    }
}
