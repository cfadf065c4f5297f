/*
 * Main menu screen that plays its background sound object only while enabled and turns off
 * multi-touch on start. Its rate button opens the store rating page when online and saves the game
 * as rated, which stops AdsHandler from offering the popup. When offline, it shows an alert and
 * clears the static isAnythingOpen flag that AdsHandler checks.
 */
using UnityEngine;

public class MainscreenAspect : MonoBehaviour
{
    public static bool isAnythingOpen = false;
    public GameObject mainmenu_background_sound;

    public void OpenRateUsPage(int id)
    {
        if (GameController.instance.isInternetAvailable())
        {
            // The rated flag is set before the page opens, whether or not the user actually rates.
            PlayerPrefs.SetInt("isRated", 1);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.lannolin.fingerslayerwild");
        }
        else
        {
            GameController.instance.ShowAlert("There Is A Problem Connecting To The Internet.");
            isAnythingOpen = false;
        }
    }
    void Start()
    {
        Input.multiTouchEnabled = false;
    }

    void OnEnable()
    {
        if (mainmenu_background_sound != null)
        {
            mainmenu_background_sound.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (mainmenu_background_sound != null)
        {
            mainmenu_background_sound.SetActive(false);
        }
    }

    public void ModeSelected(int id)
    {
    }

    void ShopVisited(int id)
    {
    }
}
