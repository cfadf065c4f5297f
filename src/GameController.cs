/*
 * Singleton that holds the game's shared static flags and a stack of screen objects that back
 * navigation walks. Start asks for user consent if none is recorded, seeds the stack with the main
 * screen, applies the saved sound setting and enables taps after one second. Escape, debounced
 * through isButtonTaped, runs BackClick 0.4 seconds later; BackClick picks its action from the
 * stack depth and the level and popup flags. Other scripts push, peek and pop through the public
 * wrappers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameController : MonoBehaviour
{
    public static GameController instance;
    /// <summary>
    /// Cleared while a tap or back action is handled and set again when it finishes; it also stays
    /// false until one second after Start.
    /// </summary>
    public static bool isButtonTaped = false;
    public static bool isSound = true;
    public static Vector3 buttonPunchScale = new Vector3(0.5f, 0.5f, 0.5f);
    public static bool isGameRunning = false;
    public static bool isLevelFailed = false;
    public static bool isLevelMissed = false;
    public static bool isUnlockInapp = false;
    public static bool isHelp = false;
    public static bool isAlert = false;

    public static int isFingerUp = 1;
    /// <summary>
    /// 0 means sound on and 1 means off, read from the saved setting in Start.
    /// </summary>
    public static int soundStatus = 0;
    public static bool isTesting = false;

    public static bool askingConsent = false;         // to see wheter popup up is happened or not and to stop the update of scoreboards and next level prizes

    public GameObject pauseContainer;
    public static int current_Mode;

    /// <summary>
    /// The top entry is the visible screen, and BackClick's branches depend on the stack depth.
    /// </summary>
    public Stack<GameObject> stack = new Stack<GameObject>();

    public GameObject AudioManager;
    public GameObject GamePopups;
    public GameObject mainscreen;
    public GameObject QuitPopup;
    public GameObject userConcentPopup;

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
        // A missing key reads as 0, so consent is asked on the first run.
        if (PlayerPrefs.GetInt("user_consent_taken", 0) == 0)
        {
            askingConsent = true;
            userConcentPopup.gameObject.SetActive(true);
        }

        iTween.Init(gameObject);

        stack.Clear();
        // The main screen becomes the bottom entry, giving depth 1 on the main menu.
        stack.Push(mainscreen);

        soundStatus = PlayerPrefs.GetInt("_SoundStatus", 0);
        if (soundStatus == 0)
        {
            SoundOn();
        }
        else
        {
            SoundOff();
        }
        yield return new WaitForSeconds(1.0f);
        isButtonTaped = true;
    }
    void SoundOff()
    {
        AudioManager.SetActive(false);
        pauseContainer.GetComponent<SettingsScreen>().SetSoundStatus_Button(1);
    }

    void SoundOn()
    {
        AudioManager.SetActive(true);
        pauseContainer.GetComponent<SettingsScreen>().SetSoundStatus_Button(0);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isButtonTaped)
            {
                isButtonTaped = false;
                // Clearing isButtonTaped before the delay makes repeated Escape presses do nothing
                // until the back action restores it.
                Invoke("BackClickButton", 0.4f);
            }
        }
    }
    void BackClickButton()
    {
        if (isAlert == false)
        {
            BackClick();
        }
        else
        {
            // An open alert is closed first by fading its overlay out and shrinking its container;
            // SetObject then re-enables taps.
            iTween.ValueTo(gameObject, iTween.Hash("time", 0.2f, "easeType", iTween.EaseType.easeInCirc, "from", new Color(0, 0, 0, 1),
                        "to", new Color(0, 0, 0, 0), "onupdate", "OnFadeInAlert"));
            iTween.ScaleTo(GamePopups.transform.Find("Container").gameObject, iTween.Hash("easeType", iTween.EaseType.easeInQuart, "time", 0.2f, "onComplete", "SetObject", "onCompleteTarget", this.gameObject));
        }
    }
    void SetObject()
    {
        isButtonTaped = true;
        isAlert = false;
        GamePopups.SetActive(false);
    }

    void BackClick()
    {
        // Depth 1 is the main screen, so back offers the quit popup unless the consent popup is
        // showing.
        if (stack.Count == 1)
        {
            if (!userConcentPopup.activeSelf)
            {
                ShowQuit();
            }
        }
        else if (stack.Count == 2)
        {
            // Depth 2 hides and pops the top screen and shows the one below it.
            stack.Peek().SetActive(false);
            stack.Pop();
            if (stack.Count > 0)
            {
                stack.Peek().SetActive(true);
            }
        }
        else if (stack.Count == 3)
        {
            // Depth 3 acts only outside a running, failed or missed level: it slides out the
            // unlock popup, toggles the pause menu or slides out the help screen, depending on the
            // flags.
            if (!isGameRunning && !isLevelFailed && !isLevelMissed)
            {
                if (isUnlockInapp)
                {
                    iTween.ValueTo(stack.Peek(), iTween.Hash("time", 0.5f, "easeType", iTween.EaseType.easeInCirc, "from", new Color(0, 0, 0, 1),
                                                                "to", new Color(0, 0, 0, 0), "onupdate", "OnFadeIn"));
                    // The popup is popped only when this move completes, in ResetInappPosition.
                    iTween.MoveTo(stack.Peek().transform.Find("unlock_container").gameObject, iTween.Hash("x", 7.2f, "easeType", iTween.EaseType.easeInCirc, "time", 0.5f, "onComplete", "ResetInappPosition", "onCompleteTarget", this.gameObject));
                }
                else if (isHelp == false)
                {
                    if (pauseContainer.activeSelf)
                    {
                        pauseContainer.SetActive(false);
                    }
                    else
                    {
                        pauseContainer.SetActive(true);
                    }
                }
                else
                {
                    iTween.MoveTo(stack.Peek(), iTween.Hash("x", 7.2f, "easeType", iTween.EaseType.easeInCirc, "time", 0.3f, "onComplete", "ResetHelpPosition", "onCompleteTarget", this.gameObject));
                }
            }
        }
        else if (stack.Count == 5)
        {
            // Depth 5 pops one screen, as depth 2 does.
            stack.Peek().SetActive(false);
            stack.Pop();
            if (stack.Count > 0)
            {
                stack.Peek().SetActive(true);
            }
        }

        else if (isLevelFailed)
        {
            // A failed or missed level at any other depth pops two entries and shows the main
            // screen; the stack must hold at least two entries here or Peek throws.
            stack.Peek().SetActive(false);
            stack.Pop();
            stack.Peek().SetActive(false);
            stack.Pop();
            mainscreen.SetActive(true);
            if (stack.Count > 0)
            {
                stack.Peek().SetActive(true);
            }
        }
        else if (isLevelMissed)
        {
            stack.Peek().SetActive(false);
            stack.Pop();
            stack.Peek().SetActive(false);
            stack.Pop();
            mainscreen.SetActive(true);
            if (stack.Count > 0)
            {
                stack.Peek().SetActive(true);
            }
        }
        // Re-enables taps for every non-alert path; the alert path does it in SetObject instead.
        isButtonTaped = true;
    }

    void ResetHelpPosition()
    {
        isHelp = false;
        // Restores the help screen's position after its slide-out so it appears in place next
        // time.
        stack.Peek().transform.localPosition = new Vector3(0, 0, -2);
        stack.Peek().SetActive(false);
        stack.Pop();
        if (stack.Count > 0)
        {
            stack.Peek().SetActive(true);
        }
    }

    void ResetInappPosition()
    {
        isUnlockInapp = false;
        // Puts the unlock container back at its local origin after the slide-out, then pops the
        // popup.
        stack.Peek().transform.Find("unlock_container").gameObject.transform.localPosition = Vector3.zero;
        stack.Peek().SetActive(false);
        stack.Pop();
        if (stack.Count > 0)
        {
            stack.Peek().SetActive(true);
        }
    }

    public GameObject Peek()
    {
        // Returns null instead of throwing when the stack is empty.
        if (stack.Count > 0)
        {
            return stack.Peek();
        }
        else
        {
            return null;
        }
    }
    public bool PushObject(GameObject gameObject)
    {
        // Refuses duplicates so the same popup cannot be stacked twice, and returns whether it was
        // pushed.
        if (!stack.Contains(gameObject))
        {
            stack.Push(gameObject);
            return true;
        }
        return false;
    }
    public GameObject Pop()
    {
        // Unlike Peek, this has no empty check, so callers must make sure the stack is not empty.
        return stack.Pop();
    }

    void OnFadeIn(Color progress)
    {
        // Tween update callback that tints the top screen's bg_trans sprite, fading it from opaque
        // black to clear.
        stack.Peek().transform.Find("bg_trans").gameObject.GetComponent<tk2dSprite>().color = progress;
    }
    public void ShowAlert(string AlertText)
    {
        // Sets isAlert so that the next back press closes this popup instead of navigating.
        GamePopups.SetActive(true);
        isAlert = true;
        iTween.ValueTo(gameObject, iTween.Hash("time", 0.6f, "easeType", iTween.EaseType.easeOutCirc, "from", new Color(0, 0, 0, 0),
                         "to", new Color(0, 0, 0, 1), "onupdate", "OnFadeInAlert"));
        tk2dTextMesh text = GamePopups.transform.Find("Container").Find("alert_text").GetComponent<tk2dTextMesh>();
        text.text = AlertText;
        text.Commit();
    }
    void OnFadeInAlert(Color progress)
    {
        GamePopups.transform.Find("alert_trans").gameObject.GetComponent<tk2dSprite>().color = progress;
    }
    void ShowQuit()
    {
        QuitPopup.SetActive(true);
        // Pushing the quit popup raises the stack to depth 2, so the next back press closes it.
        stack.Push(QuitPopup);
        iTween.ValueTo(gameObject, iTween.Hash("time", 0.6f, "easeType", iTween.EaseType.easeOutCirc, "from", new Color(0, 0, 0, 0),
                   "to", new Color(0, 0, 0, 1), "onupdate", "OnFadeInQuit"));
    }
    void OnFadeInQuit(Color progress)
    {
        QuitPopup.transform.Find("trans_quit").gameObject.GetComponent<tk2dSprite>().color = progress;
    }

    /// <summary>
    /// for displaying internet alert
    /// </summary>
    /// <returns></returns>
    public bool isInternetAvailable()
    {
        //Internet check settings
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)///checking internet connection
        {
            return true;
        }
        else
        {
            return false;
        }
    }

}
