/*
 * Keeps a static touch flag shared by every instance. A collision, or a trigger overlap that
 * continues, with any object not tagged friend or Player sets it true, and leaving such a trigger
 * sets it false. Update also removes this object's rotation every frame.
 */
using UnityEngine;

[System.Serializable]
public class Colliders : MonoBehaviour
{
    [System.NonSerialized]
    public static bool touch;

    public bool boo;

    public Transform Player;


    public void Start ()
    {

    }

    // Update is called once per frame
    public void Update ()
    {
        boo = touch;
        // Zeroing the x, y and z components one at a time leaves only w, which holds the object at
        // no rotation in world space.
        Quaternion rotation = transform.rotation;
        rotation.x = 0;
        transform.rotation = rotation;
        rotation = transform.rotation;
        rotation.y = 0;
        transform.rotation = rotation;
        rotation = transform.rotation;
        rotation.z = 0;
        transform.rotation = rotation;
    }

    public void OnCollisionEnter (Collision tch)
    {
        if(tch.gameObject.tag == "friend" || tch.gameObject.tag == "Player"){
            return;
        }
        // Only OnTriggerExit clears touch, so a non-trigger collision leaves it true until some
        // non-friend trigger overlap ends.
        touch = true;



    }


    public void OnTriggerStay (Collider tch)
    {
        if(tch.gameObject.tag == "friend" || tch.gameObject.tag == "Player"){
            return;
        }
        touch = true;

    }
    public void OnTriggerExit (Collider tch)
    {
        if(tch.gameObject.tag == "friend" || tch.gameObject.tag == "Player"){
            return;
        }
        touch = false;


    }
}
