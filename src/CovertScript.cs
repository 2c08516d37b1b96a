/*
 * While a collision continues, the object's tag becomes Untagged after 3 seconds; after contact
 * ends, it becomes Cover again after 3 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CovertScript : MonoBehaviour
{

    public void Start ()
    {
    }

    // Update is called once per frame
    public void Update ()
    {

    }


    public void OnCollisionStay ()
    {
        // OnCollisionStay runs on every physics step of contact, so a new 3 second Untag coroutine
        // starts each step.
        StartCoroutine(Untag());
    }

    public void OnCollisionExit ()
    {
        StartCoroutine(Retag());
    }

    public IEnumerator Untag ()
    {
        yield return new WaitForSeconds(3);
        gameObject.tag = "Untagged";
    }


    public IEnumerator Retag ()
    {
        yield return new WaitForSeconds(3);
        gameObject.tag = "Cover";
    }
}
