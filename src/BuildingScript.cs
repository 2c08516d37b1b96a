/*
 * Spends shared resources to place buildings. Update copies the energy, plastic, wood and metal
 * counts from ScreenScript into this object's fields every frame. Each BuildN method plays a
 * sound, checks those copies against that building's cost, and only if all four checks pass spawns
 * the prefab at BuildP or BuildP2, clears ScreenScript.OnBuild and BuldTime, and subtracts the
 * cost from ScreenScript. The checks read the copies taken in the last Update, and a spend lowers
 * them only at the next Update.
 */
using UnityEngine;

[System.Serializable]
public class BuildingScript : MonoBehaviour
{
    public GameObject BuildP;
    public GameObject BuildP2;
    public GameObject Building1;
    public GameObject Building2;
    public GameObject Building3;
    public GameObject Building4;
    public GameObject Building5;
    public GameObject Building6;
    public GameObject Building7;
    public GameObject Building8;
    public GameObject Building9;
    public GameObject Building10;
    public GameObject Building11;
    public GameObject Building;
    [System.NonSerialized]
    public static bool BuldTime;
    public int energy;
    public int plastic;
    public int wood;
    public int metal;

    public void Start ()
    {

    }

    public void Update ()
    {
        // These fields are copies, so changing them does not change the real totals; spending
        // writes directly to ScreenScript.
        energy = ScreenScript.energy;
        plastic = ScreenScript.Plastic;
        wood = ScreenScript.Wood;
        metal = ScreenScript.Metal;

    }


    public void Build1 ()
    {
        // The sound plays before the cost check, so a click with too few resources still makes a
        // sound but builds nothing.
        GetComponent<AudioSource>().Play();
        // Build1 costs 10 metal and 15 energy; the wood and plastic checks against 0 pass for any
        // count that is not negative. With metal 12 and energy 20 it builds and leaves metal 2 and
        // energy 5.
        if(metal >= 10 && energy >= 15 && wood >= 0 && plastic >= 0){
            Instantiate(Building1,BuildP.transform.position,BuildP.transform.rotation);
            ScreenScript.OnBuild = false;
            BuldTime = false;

            ScreenScript.energy -= 15;
            // Subtracting 0 leaves the total unchanged; every BuildN method writes all four totals
            // the same way whatever its cost.
            ScreenScript.Plastic -= 0;
            ScreenScript.Wood -= 0;
            ScreenScript.Metal -= 10;
        }
    }

    public void Build2 ()
    {
        GetComponent<AudioSource>().Play();
        // Build2 needs 95 energy and 80 plastic; with energy 100 and plastic 79 the plastic check
        // fails and nothing is built or spent.
        if(metal >= 0 && energy >= 95 && wood >= 0 && plastic >= 80){
            Instantiate(Building2,BuildP.transform.position,BuildP.transform.rotation);
            ScreenScript.OnBuild = false;
            BuldTime = false;

            ScreenScript.energy -= 95;
            ScreenScript.Plastic -= 80;
            ScreenScript.Wood -= 0;
            ScreenScript.Metal -= 0;
        }
    }

    public void Build3 ()
    {
        GetComponent<AudioSource>().Play();
        if(metal >= 0 && energy >= 30 && wood >= 10 && plastic >= 0){
            // Position comes from BuildP but rotation from BuildP2, so this building faces the
            // same way as the BuildP2 buildings.
            Instantiate(Building3,BuildP.transform.position,BuildP2.transform.rotation);
            ScreenScript.OnBuild = false;
            BuldTime = false;

            ScreenScript.energy -= 30;
            ScreenScript.Plastic -= 0;
            ScreenScript.Wood -= 10;
            ScreenScript.Metal -= 0;
        }
    }

    public void Build4 ()
    {
        GetComponent<AudioSource>().Play();
        if(metal >= 0 && energy >= 50 && wood >= 20 && plastic >= 0){
            Instantiate(Building4,BuildP.transform.position,BuildP.transform.rotation);
            ScreenScript.OnBuild = false;
            BuldTime = false;

            ScreenScript.energy -= 50;
            ScreenScript.Plastic -= 0;
            ScreenScript.Wood -= 20;
            ScreenScript.Metal -= 0;
        }
    }


    public void Build5 ()
    {
        GetComponent<AudioSource>().Play();
        if(metal >= 10 && energy >= 10 && wood >= 0 && plastic >= 0){
            Instantiate(Building5,BuildP.transform.position,BuildP2.transform.rotation);
            ScreenScript.OnBuild = false;
            BuldTime = false;

            ScreenScript.energy -= 10;
            ScreenScript.Plastic -= 0;
            ScreenScript.Wood -= 0;
            ScreenScript.Metal -= 10;
        }
    }

    public void Build6 ()
    {
        GetComponent<AudioSource>().Play();
        if(metal >= 0 && energy >= 15 && wood >= 0 && plastic >= 10){
            // Build6, Build7, Build8 and Build11 take both position and rotation from BuildP2.
            Instantiate(Building6,BuildP2.transform.position,BuildP2.transform.rotation);
            ScreenScript.OnBuild = false;
            BuldTime = false;

            ScreenScript.energy -= 15;
            ScreenScript.Plastic -= 10;
            ScreenScript.Wood -= 0;
            ScreenScript.Metal -= 0;
        }
    }

    public void Build7 ()
    {
        GetComponent<AudioSource>().Play();
        if(metal >= 0 && energy >= 10 && wood >= 0 && plastic >= 10){
            Instantiate(Building7,BuildP2.transform.position,BuildP2.transform.rotation);
            ScreenScript.OnBuild = false;
            BuldTime = false;

            ScreenScript.energy -= 10;
            ScreenScript.Plastic -= 10;
            ScreenScript.Wood -= 0;
            ScreenScript.Metal -= 0;
        }
    }

    public void Build8 ()
    {
        GetComponent<AudioSource>().Play();
        if(metal >= 0 && energy >= 15 && wood >= 0 && plastic >= 40){
            Instantiate(Building8,BuildP2.transform.position,BuildP2.transform.rotation);
            ScreenScript.OnBuild = false;
            BuldTime = false;

            ScreenScript.energy -= 15;
            ScreenScript.Plastic -= 40;
            ScreenScript.Wood -= 0;
            ScreenScript.Metal -= 0;
        }
    }

    public void Build9 ()
    {
        GetComponent<AudioSource>().Play();
        if(metal >= 0 && energy >= 60 && wood >= 0 && plastic >= 50){
            // TransformPoint maps the local point (0,0,1) to world space, placing this building
            // one local unit in front of BuildP2 along its forward axis, scaled by its scale.
            Instantiate(Building9,BuildP2.transform.TransformPoint(new Vector3(0,0,1)),BuildP2.transform.rotation);
            ScreenScript.OnBuild = false;
            BuldTime = false;

            ScreenScript.energy -= 60;
            ScreenScript.Plastic -= 50;
            ScreenScript.Wood -= 0;
            ScreenScript.Metal -= 0;
        }
    }

    public void Build10 ()
    {
        GetComponent<AudioSource>().Play();
        if(metal >= 20 && energy >= 20 && wood >= 0 && plastic >= 0){
            Instantiate(Building10,BuildP.transform.position,BuildP.transform.rotation);
            ScreenScript.OnBuild = false;
            BuldTime = false;

            ScreenScript.energy -= 20;
            ScreenScript.Plastic -= 0;
            ScreenScript.Wood -= 0;
            ScreenScript.Metal -= 20;
        }
    }
    public void Build11 ()
    {
        GetComponent<AudioSource>().Play();
        // Build11 has the highest metal cost, 85, plus 65 energy.
        if(metal >= 85 && energy >= 65 && wood >= 0 && plastic >= 0){
            Instantiate(Building11,BuildP2.transform.position,BuildP2.transform.rotation);
            ScreenScript.OnBuild = false;
            BuldTime = false;

            ScreenScript.energy -= 65;
            ScreenScript.Plastic -= 0;
            ScreenScript.Wood -= 0;
            ScreenScript.Metal -= 85;
        }
    }
}
