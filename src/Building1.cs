using UnityEngine;
using System.Collections;

/// <summary>
/// Placeable building that is moved in steps of 0.2 and turned in steps of 5 degrees, then
/// completed after a 0.2 second delay.
/// </summary>
[System.Serializable]
public class Building1 : MonoBehaviour
{
    public GameObject convest;
    public bool BComplit;
    public void Start ()
    {

    }

    // Update is called once per frame
    public void Update ()
    {
        if(BComplit){
            // Once complete, the placement overlay stays hidden.
            convest.SetActiveRecursively(false);
        }
        // While BuldTime stays true, a new coroutine starts every frame until the building is
        // complete; only the first completion plays the sound.
        if(BuildingScript.BuldTime && !BComplit){
            StartCoroutine(BB());
        }
    }

    public void R ()
    {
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
