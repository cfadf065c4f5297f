/*
 * Counts app launches in PlayerPrefs and, one second after start, may show the rate-us popup. It
 * does so only on certain launch counts, and only when no consent popup or menu is open, ads are
 * not removed, the device is online and the user has not rated. The first instance becomes the
 * static singleton, and later copies destroy their own GameObject. The new count is written back
 * only when the application quits.
 */
using UnityEngine;
using System.Collections;

public class AdsHandler : MonoBehaviour
{
    public GameObject RateUsPopup;
    public static AdsHandler instance;
    public static int AppCount = 0;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }

    IEnumerator Start()
    {
        AppCount = PlayerPrefs.GetInt("_MainMenuLoaded") + 1;
        yield return new WaitForSeconds(1.0f);
        Invoke("ShowRateUs", 0.0f);
    }

    void ShowRateUs()
    {
        if (!GameController.askingConsent)
        {
            // anything for ads disablingMenu
            if (!MainscreenAspect.isAnythingOpen)
            {
                if (PlayerPrefs.GetInt("_RemoveAdStatus") == 0)
                {
                    // Appcount(15)%==0
                    if (AppCount == 6 || AppCount == 15 || (AppCount % 15) == 0)
                    {
                        if (GameController.instance.isInternetAvailable())
                        {
                            if (PlayerPrefs.GetInt("isRated") == 0)
                            {
                                RateUsPopup.SetActive(true);
                                GameController.instance.PushObject(RateUsPopup);
                                iTween.ScaleTo(RateUsPopup.transform.Find("container").gameObject, iTween.Hash("x", 1, "y", 1, "easeType", "easeOutBounce", "time", 0.6f));
                            }
                        }
                    }
                }
            }
        }
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("_MainMenuLoaded", AppCount);
    }
}
