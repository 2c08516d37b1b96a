/*
 * Start and Update are empty, so this component does nothing at runtime.
 */
using UnityEngine;

[System.Serializable]
public class MapScript : MonoBehaviour
{
    public void Start ()
    {
    }


    public void Update ()
    {
    }
}
