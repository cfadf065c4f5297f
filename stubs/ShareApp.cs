// Stand-in for the native share plugin: the device's share sheet is not here, so the text is
// handed to the host, which prints it.
using UnityEngine;

public class ShareApp
{
    public static readonly ShareApp Instance = new ShareApp();

    public void shareText(string subject, string text)
    {
        Engine.Hand("share " + subject + ": " + text);
    }
}
