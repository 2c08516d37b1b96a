/*
 * Camera rig controller. Button handlers set static flags that Update reads each frame: L and R
 * turn this transform about y at 50 degrees per second, and D and U tilt Cont about x at 25
 * degrees per second within limits. Each press sets Move false and each release sets it true. The
 * x and z position eases toward target1 while y is left alone, and topView tilts Cont down until a
 * limit is reached.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraS : MonoBehaviour
{
    public float smooth;
    public Transform target1;
    [System.NonSerialized]
    public static bool topView;
    [System.NonSerialized]
    public static bool R;
    [System.NonSerialized]
    public static bool L;
    [System.NonSerialized]
    public static bool D;
    [System.NonSerialized]
    public static bool U;
    [System.NonSerialized]
    public static bool Move;
    public GameObject Cont;
    public float Rota;
    public bool MovC;

    public void right ()
    {
        Move = false;
        R = true;
    }

    public void Left ()
    {
        Move = false;
        L = true;
    }

    public void Nright ()
    {
        Move = true;
        R = false;
    }

    public void NLeft ()
    {
        Move = true;
        L = false;
    }

    public void Down ()
    {
        Move = false;
        D = true;
    }

    public void NDown ()
    {
        Move = true;
        D = false;
    }


    public void Up ()
    {
        Move = false;
        U = true;
    }

    public void NUp ()
    {
        Move = true;
        U = false;
    }


    public void MoveF ()
    {
        Move = true;
    }

    public void NMoveF ()
    {
        StartCoroutine(NMOVEF());
    }
    public IEnumerator NMOVEF ()
    {
        // Move is cleared 0.2 seconds after NMoveF is called, not at once.
        yield return new WaitForSeconds(0.2f);
        Move = false;
    }


    public void Start ()
    {
        Quaternion contRotation = Cont.transform.localRotation;
        // This sets a raw quaternion component rather than an angle. Rota reads the same
        // component, so the limits 0.34 and -0.3 are quaternion values, not degrees.
        contRotation.x = -0.1f;
        Cont.transform.localRotation = contRotation;

    }

    public void Update ()
    {
        Rota = Cont.transform.localRotation.x;
        MovC = Move;
        if(L == true){
            transform.Rotate(new Vector3(0,-50*Time.deltaTime,0));
            }

        if(R == true){
            transform.Rotate(new Vector3(0,50*Time.deltaTime,0));
        }

        // Tilting stops once Rota reaches 0.34 going down or -0.3 going up; a frame's step can
        // carry it slightly past the limit.
        if(D == true && Rota <0.34f){
            Cont.transform.Rotate(new Vector3(25*Time.deltaTime,0,0));
        }

        if(U == true && Rota >-0.3f){
            Cont.transform.Rotate(new Vector3(-25*Time.deltaTime,0,0));

        }


        Vector3 position = transform.position;
        // With smooth 5 at 60 frames per second, t is about 0.083, so each frame closes about 8
        // percent of the remaining gap on x, and likewise on z below.
        position.x = Mathf.Lerp(transform.position.x, target1.position.x, Time.deltaTime * smooth);
        transform.position = position;
        position = transform.position;
        position.z = Mathf.Lerp(transform.position.z, target1.position.z, Time.deltaTime * smooth);
        transform.position = position;

        if(topView){
            TopView();
        }
    }


    public void TopView ()
    {
        if(topView){

        // This tilts at 50 degrees per second, twice the manual rate, and clears topView once Rota
        // reaches 0.34, which ends the calls from Update.
        if(Rota <0.34f){
            Cont.transform.Rotate(new Vector3(50*Time.deltaTime,0,0));
        }
        if(Rota >=0.34f){
            topView = false;
        }
        }

    }
}
