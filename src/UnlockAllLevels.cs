/*
 * Popup that sells the unlock-all-levels in-app item. While enabled, it marks a menu as open,
 * which suppresses the rate-us popup, and subscribes to the billing purchase events; disabling
 * undoes both. A completed purchase of the item saves the unlock flag, hides the locks under
 * sibling level objects, closes the dialog and shows a success alert. A failed purchase closes the
 * dialog, and on response code 7 it also restores purchases and hides the locks.
 */
using UnityEngine;
using System.Collections;

public class UnlockAllLevels : MonoBehaviour
{
    void OnEnable()
    {
        MainscreenAspect.isAnythingOpen = true;
        InAppBilling.purchaseFailedEvent += purchaseFailedEvent;
        InAppBilling.purchaseCompleteEvent += OnPurchaseComplete;
    }
    void OnDisable()
    {
        MainscreenAspect.isAnythingOpen = false;
        InAppBilling.purchaseFailedEvent -= purchaseFailedEvent;
        InAppBilling.purchaseCompleteEvent -= OnPurchaseComplete;
    }
    void purchaseFailedEvent(string error, int responsecode)
    {
        if (responsecode == 7)
        {
            Restore();

            // GetComponentInChildren on the parent returns the parent's own Transform, so this
            // loop walks its direct children. GetComponentsInChildren then covers every descendant
            // of each level, and locks are hidden by scaling them to zero.
            foreach (Transform child in transform.parent.GetComponentInChildren<Transform>())
            {
                if (child.CompareTag("Level"))
                {
                    foreach (Transform child1 in child.GetComponentsInChildren<Transform>())
                    {
                        if (child1.CompareTag("Lock"))
                        {
                            child1.localScale = Vector3.zero;
                        }
                    }
                }
            }
        }
        StartCoroutine(CloseThisDialog());
    }

    public void SetScoreAndMode(string ModeScore)
    {
        // The first character is the mode digit and the rest is the score; for example, "2450"
        // shows mode 2's title with a score of 450. Other digits leave the title unchanged, and a
        // non-digit first character makes int.Parse throw.
        int Mode = int.Parse(ModeScore.Substring(0, 1));
        tk2dTextMesh textmesh = transform.Find("unlock_container").Find("_txt_Mode").GetComponent<tk2dTextMesh>();
        if (Mode == 1)
        {
            textmesh.text = "King Of The Forest";
        }
        else if (Mode == 2)
        {
            textmesh.text = "Under Water Killer";
        }
        else if (Mode == 3)
        {
            textmesh.text = "Fairyland Forest";
        }
        textmesh.Commit();
        textmesh = transform.Find("unlock_container").Find("_txt_Score").GetComponent<tk2dTextMesh>();
        textmesh.text = ModeScore.Substring(1, ModeScore.Length - 1);
        textmesh.Commit();
    }

    public void PurchaseUnlockAllLevels()
    {
        if (!GameController.instance.isInternetAvailable())
        {
            GameController.instance.ShowAlert("There Is A Problem Connecting To The Internet.");
        }
        else
        {
            // The result arrives later through the subscribed purchase events.
            InAppBilling.Purchase("com.lannolin.fingerslayerwild.inapp3");
        }
    }

    void OnPurchaseComplete(string productId)
    {
        if (productId == "com.lannolin.fingerslayerwild.inapp3")
        {
            PlayerPrefs.SetInt("UnlockLevelStatus", 1);

            //hide locks
            foreach (Transform child in transform.parent.GetComponentInChildren<Transform>())
            {
                if (child.CompareTag("Level"))
                {
                    foreach (Transform child1 in child.GetComponentsInChildren<Transform>())
                    {
                        if (child1.CompareTag("Lock"))
                        {
                            child1.localScale = Vector3.zero;
                        }
                    }
                }
            }
            StartCoroutine(CloseThisDialog());
            // The alert is delayed 0.8 seconds, just past the 0.7-second close.
            Invoke("giveAlert", 0.8f);
        }
    }

    void giveAlert()
    {
        GameController.instance.ShowAlert("You have successfully purchased Unlock All Levels.");
    }

    /// <summary>
    /// Slides the container off to x 7.2 over 0.5 seconds, and that move's completion calls
    /// ResetInappPosition to pop the popup from the stack. The popup itself is deactivated after
    /// 0.7 seconds.
    /// </summary>
    IEnumerator CloseThisDialog()
    {
        iTween.ValueTo(gameObject, iTween.Hash("time", 0.3f, "from", new Color(0, 0, 0, 0),
                                                                "to", new Color(0, 0, 0, 1), "onupdate", "OnFadeIn"));
        iTween.MoveTo(transform.Find("unlock_container").gameObject, iTween.Hash("x", 7.2f, "easeType", iTween.EaseType.easeInCirc,
                                            "time", 0.5f, "onComplete", "ResetInappPosition", "onCompleteTarget", gameObject));
        yield return new WaitForSeconds(0.7f);
        gameObject.SetActive(false);
    }

    void ResetInappPosition()
    {
        // Clears the unlock flag, returns the container to its local origin for next time, pops
        // the top stack entry and shows the entry below it.
        GameController.isUnlockInapp = false;
        GameController.instance.Peek().transform.Find("unlock_container").gameObject.transform.localPosition = Vector3.zero;
        GameController.instance.Pop();
        if (GameController.instance.stack.Count > 0)
        {
            GameController.instance.Peek().SetActive(true);
        }
    }

    void Restore()
    {
        InAppBilling.RestorePurchases();
    }

    void OnFadeIn(Color progress)
    {

    }
}
