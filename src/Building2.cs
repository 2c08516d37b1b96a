/*
 * A placed building that can be nudged and turned before it is finished: while BComplit is false
 * convest is shown, and once BComplit is true convest is hidden and convest1 and convest2 are
 * shown. Start hides the two finished parts, and BB sets BComplit after a 0.2 second delay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Building2 : MonoBehaviour
{
    public GameObject convest;
    public GameObject convest1;
    public GameObject convest2;
    public bool BComplit;
    public void Start ()
    {
        convest1.SetActiveRecursively(false);
        convest2.SetActiveRecursively(false);
    }

    // Update is called once per frame
    public void Update ()
    {
        // From the frame BComplit turns true, the swap is applied again every frame, so BComplit
        // is the only state that decides which parts are visible.
        if(BComplit){
            convest.SetActiveRecursively(false);
            convest1.SetActiveRecursively(true);
            convest2.SetActiveRecursively(true);

        }
        // While BuldTime stays true, a new coroutine starts every frame until the building is
        // complete; only the first completion plays the sound.
        if(BuildingScript.BuldTime && !BComplit){
            StartCoroutine(BB());
        }

    }

    public void R ()
    {
        // Translate without a Space argument moves in local space, so each 0.2 unit step follows
        // the facing that Rot has given the building.
        transform.Translate(new Vector3(0.2f,0,0));
    }

    public void L ()
    {
        transform.Translate(new Vector3(-0.2f,0,0));
    }

    public void F ()
    {
        transform.Translate(new Vector3(0,0,0.2f));
    }

    public void B ()
    {
        transform.Translate(new Vector3(0,0,-0.2f));
    }

    public void Rot ()
    {
        transform.Rotate(new Vector3(0,5,0));
    }


    public void Build ()
    {
        StartCoroutine(BB());
    }


    public void Remov ()
    {
        Destroy(this.gameObject,0.2f);
    }


    public IEnumerator BB ()
    {
        yield return new WaitForSeconds(0.2f);
        if(!BComplit) GetComponent<AudioSource>().Play();
        BComplit = true;
    }
}
