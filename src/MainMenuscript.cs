/*
 * Switches the main menu between four panels: MainMenu, MenuG, UpgradeG and Map. Play, Upgrade,
 * start and Back each show one panel and hide the other three. Start reads XP, money and level
 * from PlayerPrefs into the text and fill displays. Shop and Credit flash their texts, and Update
 * fades them out. Update shows Tuto in place of BG once MapMission.Playing is set.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MainMenuscript : MonoBehaviour
{
    public GameObject BG;
    public GameObject Tuto;
    public bool Menu2;
    public Text XP;
    public Text MyMoney;

    public Image LV;

    public Text ShopT;
    public Text CreditT;

    public GameObject MainMenu;
    public GameObject MenuG;
    public GameObject UpgradeG;
    public GameObject Map;

    public void Start ()
    {
        Tuto.SetActiveRecursively(false);
        BG.SetActiveRecursively(true);


        // Time.deltaTime is scaled by timeScale, so the text fades in Update run only while it is
        // above 0.
        Time.timeScale = 1;
        XP.text = "" +  PlayerPrefs.GetInt("XP");
        MyMoney.text = "" +  PlayerPrefs.GetInt("Money") + "$";
        // Dividing by 10f gives a float, so level 4 fills the bar to 0.4; an int divisor would
        // give 0 for levels below 10.
        LV.fillAmount = PlayerPrefs.GetInt("LV")/10f;

        MainMenu.SetActiveRecursively(true);
        MenuG.SetActiveRecursively(false);
        UpgradeG.SetActiveRecursively(false);
        Map.SetActiveRecursively(false);


        Color shopColor = ShopT.color;
        shopColor.a = 0;
        ShopT.color = shopColor;
        Color creditColor = CreditT.color;
        creditColor.a = 0;
        CreditT.color = creditColor;

        // With Menu2 set, the menu opens straight on the Map panel.
        if(Menu2){
            start();
        }
    }


    public void Update ()
    {
        // An alpha of 5 falls by 1 per second and renders as fully opaque until it drops below 1,
        // so the text stays fully visible for about 4 seconds and then fades over the last second.
        if(ShopT.color.a > 0){
            Color shopColor = ShopT.color;
            shopColor.a -=1*Time.deltaTime;
            ShopT.color = shopColor;
        }
        if(CreditT.color.a > 0){
            Color creditColor = CreditT.color;
            creditColor.a -=1*Time.deltaTime;
            CreditT.color = creditColor;
        }
        if(MapMission.Playing){
            Tuto.SetActiveRecursively(true);
            BG.SetActiveRecursively(false);
        }
    }

    public void Play ()
    {
        MainMenu.SetActiveRecursively(false);
        MenuG.SetActiveRecursively(true);
        UpgradeG.SetActiveRecursively(false);
        Map.SetActiveRecursively(false);

        Color shopColor = ShopT.color;
        shopColor.a = 0;
        ShopT.color = shopColor;
        Color creditColor = CreditT.color;
        creditColor.a = 0;
        CreditT.color = creditColor;


    }

    /// <summary>
    /// Shows the credits text at full strength and hides the shop text, so only one of the two
    /// messages shows at a time.
    /// </summary>
    public void Credit ()
    {
        Color creditColor = CreditT.color;
        creditColor.a = 5;
        CreditT.color = creditColor;
        Color shopColor = ShopT.color;
        shopColor.a = 0;
        ShopT.color = shopColor;
    }


    /// <summary>
    /// Unity calls Start itself; this lowercase start runs only when called, as Start does when
    /// Menu2 is set.
    /// </summary>
    public void start ()
    {
        UpgradeG.SetActiveRecursively(false);
        MenuG.SetActiveRecursively(false);
        MainMenu.SetActiveRecursively(false);
        Map.SetActiveRecursively(true);
        Color creditColor = CreditT.color;
        creditColor.a = 0;
        CreditT.color = creditColor;
    }

    public void Upgrade ()
    {
        // Unlike Play and Back, this opens the upgrade panel and hides the other three.
        UpgradeG.SetActiveRecursively(true);
        MenuG.SetActiveRecursively(false);
        MainMenu.SetActiveRecursively(false);
        Map.SetActiveRecursively(false);

        Color shopColor = ShopT.color;
        shopColor.a = 0;
        ShopT.color = shopColor;
        Color creditColor = CreditT.color;
        creditColor.a = 0;
        CreditT.color = creditColor;
    }

    public void Shop ()
    {
        Color shopColor = ShopT.color;
        shopColor.a = 5;
        ShopT.color = shopColor;
        Color creditColor = CreditT.color;
        creditColor.a = 0;
        CreditT.color = creditColor;
    }


    public void credit ()
    {

    }


    public void Back ()
    {
        MainMenu.SetActiveRecursively(true);
        MenuG.SetActiveRecursively(false);
        UpgradeG.SetActiveRecursively(false);
        Map.SetActiveRecursively(false);

        Color shopColor = ShopT.color;
        shopColor.a = 0;
        ShopT.color = shopColor;
        Color creditColor = CreditT.color;
        creditColor.a = 0;
        CreditT.color = creditColor;

    }

    public void facebook ()
    {
        Application.OpenURL("https://www.facebook.com/example-studio/");
    }

    public void Youtube ()
    {
        Application.OpenURL("https://www.youtube.com/watch?v=exampleVideo");
    }


    /// <summary>
    /// Application.Quit has no effect when run inside the Unity editor.
    /// </summary>
    public void Quit ()
    {
        Application.Quit();
    }
}
