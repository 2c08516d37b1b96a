/*
 * Spawns Soldat copies at this object's position and rotation, one every 10 seconds, until SolNum
 * reaches SoldatNum.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBase : MonoBehaviour
{
    public GameObject Soldat;
    public int SoldatNum;
    public int SolNum;
    public float Timer;

    public void Start ()
    {
        // The integer Random.Range excludes its upper bound, so this picks 7 to 10 soldiers.
        SoldatNum = Random.Range(7,11);
    }

    // Update is called once per frame
    public void Update ()
    {
        if(SolNum < SoldatNum){
            Timer +=1 * Time.deltaTime;
        }
        // Once SolNum reaches SoldatNum, Timer stops growing and no more soldiers spawn.
        if(Timer > 10){
            AddSoldat();
            Timer = 0;
            SolNum += 1;
        }
    }

    public void AddSoldat ()
    {
        Instantiate(Soldat,transform.position,transform.rotation);
    }
}
