/*
 * One mission point on the map. Start hides ImageUI, clears the shared Playing flag and reads this
 * point's progress from PlayerPrefs under "Point" plus ThisPoint. Update shows that progress as a
 * fill ratio. Play starts a 20 second wait before loading the mission scene while Point1 is still
 * 0 or lower, and otherwise loads it at once.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MapMission : MonoBehaviour
{
    public Image MissLevel;
    public Image ImageUI;

    public int ThisPoint;

    public float MissionN;
    public float NextMission;
    public int NumMiss1;
    public int NumMiss2;
    public int NumMiss3;
    public int NumMiss4;
    public int NumMiss5;

    public bool theMiss;

    [System.NonSerialized]
    public static bool Playing;
    public float Timer;

    public void Start ()
    {
        Color imageColor = ImageUI.color;
        imageColor.a = 0;
        ImageUI.color = imageColor;
        Playing = false;

        Time.timeScale = 1;
        NextMission = PlayerPrefs.GetInt("Point" + ThisPoint);
    }


    public void Update ()
    {

        // With NextMission 3 and MissionN 10, the bar fills to 0.3.
        MissLevel.fillAmount = NextMission / MissionN;

        if(Playing){
            Timer +=1 * Time.deltaTime;
        }

        if(Timer > 20){
            // NextMission is a float, and a whole value such as 3 formats as "3", so the scene
            // loaded is named Mission3.
            Application.LoadLevel("Mission" + NextMission);
        }

        // Holding the a key sets the saved progress of points 1 to 3 back to 0.
        if(Input.GetKey("a")){
            PlayerPrefs.SetInt("Point1",0);
            PlayerPrefs.SetInt("Point2",0);
            PlayerPrefs.SetInt("Point3",0);
        }
        // ImageUI becomes visible only on a point with theMiss set, once Point1 is above 4.
        if(theMiss && PlayerPrefs.GetInt("Point1") > 4){
            Color imageColor = ImageUI.color;
            imageColor.a = 1;
            ImageUI.color = imageColor;
        }
    }


    public void Play ()
    {
        if(PlayerPrefs.GetInt("Point1") < 1){
            Playing = true;
        }else{
            Application.LoadLevel("Mission" + NextMission);
        }
    }
}
