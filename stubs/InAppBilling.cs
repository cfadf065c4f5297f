// Stand-in for the app store's billing service (not rebuilt): a purchase or a restore is answered
// in a later frame through the two events. Nothing is paid by default: a purchase fails with a
// response code other than 7 unless a test's own call marked the next purchase paid, or the
// product asked for next as already owned.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class InAppBilling
{
    public const int ResponseCanceled = 1;
    public const int ResponseAlreadyOwned = 7;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<string> purchaseCompleteEvent;
    static readonly HashSet<string> owned = new HashSet<string>();
    static bool nextPaid, nextOwned;

    /// <summary>For tests only: the next purchase is paid.</summary>
    public static void MarkPaid()
    {
        nextPaid = true;
    }

    /// <summary>For tests only: the product asked for next was bought before.</summary>
    public static void MarkOwned()
    {
        nextOwned = true;
    }

    public static void Reset()
    {
        owned.Clear();
        nextPaid = nextOwned = false;
    }

    public static void Purchase(string productId)
    {
        if (nextOwned)
        {
            owned.Add(productId);
        }
        bool paid = nextPaid;
        nextPaid = nextOwned = false;
        Answer(() =>
        {
            if (owned.Contains(productId))
            {
                purchaseFailedEvent?.Invoke("Item already owned", ResponseAlreadyOwned);
            }
            else if (paid)
            {
                owned.Add(productId);
                purchaseCompleteEvent?.Invoke(productId);
            }
            else
            {
                purchaseFailedEvent?.Invoke("Purchase not paid", ResponseCanceled);
            }
        });
    }

    /// <summary>Hands back every owned product through the completion event.</summary>
    public static void RestorePurchases()
    {
        Answer(() =>
        {
            foreach (string productId in new List<string>(owned))
            {
                purchaseCompleteEvent?.Invoke(productId);
            }
        });
    }

    static void Answer(Action answer)
    {
        Engine.Later(null, answer, 0f);
    }
}
