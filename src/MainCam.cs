using UnityEngine;

/// <summary>
/// Main camera script: while zoomOut is set it backs away along its own z axis until it has gone
/// ZoomDistance, then clears zoomOut.
/// </summary>
[System.Serializable]
public class MainCam : MonoBehaviour
{
    /// <summary>
    /// Static so that ScreenScript.Build can start the zoom from another object.
    /// </summary>
    [System.NonSerialized]
    public static bool zoomOut;
    public float ZoomDistance = 10;
    float zoomed;

    public void Start ()
    {
    }

    // Update is called once per frame
    public void Update ()
    {
        if(zoomOut){
            transform.Translate(new Vector3(0,0,-10*Time.deltaTime));
            zoomed += 10*Time.deltaTime;
            if(zoomed >= ZoomDistance){
                zoomed = 0;
                zoomOut = false;
            }
        }
    }
}
