// Stand-in for the app store's billing service (not rebuilt): a purchase or a restore is answered
// in a later frame through the two events. Nothing is paid by default: a purchase fails with a
// response code other than 7 unless a test's own call marked the product paid or already owned.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class InAppBilling
{
    public const int ResponseCanceled = 1;
    public const int ResponseAlreadyOwned = 7;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<string> purchaseCompleteEvent;
    static readonly HashSet<string> paid = new HashSet<string>();
    static readonly HashSet<string> owned = new HashSet<string>();

    /// <summary>For tests only: the next purchase of the product is paid.</summary>
    public static void MarkPaid(string productId)
    {
        paid.Add(productId);
    }

    /// <summary>For tests only: the product was bought before.</summary>
    public static void MarkOwned(string productId)
    {
        owned.Add(productId);
    }

    public static void Reset()
    {
        paid.Clear();
        owned.Clear();
    }

    public static void Purchase(string productId)
    {
        Answer(() =>
        {
            if (owned.Contains(productId))
            {
                purchaseFailedEvent?.Invoke("Item already owned", ResponseAlreadyOwned);
            }
            else if (paid.Remove(productId))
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
