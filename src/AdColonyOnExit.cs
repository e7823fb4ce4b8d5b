/*
 * Plays AdColony video ads in one of two modes: an exit ad that quits the application when it
 * ends, or a rewarded (V4VC) ad whose reward amount goes to the main camera. PlayAVideo stores the
 * chosen mode in shouldQuit, and the result callbacks read that flag later to decide between
 * quitting and handing out the reward.
 */
using UnityEngine;

public class AdColonyOnExit : MonoBehaviour
{

    /// <summary>
    /// True while the last PlayAVideo call asked to quit after the video; each PlayAVideo call
    /// overwrites it.
    /// </summary>
    bool shouldQuit;
    private static string APP_ID = "YOUR_ADCOLONY_APP_ID";
    private static string ZONE_ID = "YOUR_ADCOLONY_ZONE_ID";

    private string zoneIDExit = "YOUR_ADCOLONY_EXIT_ZONE_ID";
    private string zoneIDLife = "YOUR_ADCOLONY_LIFE_ZONE_ID";


    // Use this for initialization
    public void Start()
    {
    }

    private void OnAdAvailabilityChange(bool avail, string zone_id)
    {
        Debug.Log("Ad Availability Changed to available=" + avail
            + " In zone: " + zone_id);
    }

    private void OnV4VCResult(bool success, string name, int amount)
    {
        if (success)
        {
            Debug.Log("V4VC SUCCESS: name = " + name + ", amount = " + amount);
            // The reward is passed on only in rewarded mode, because in exit mode the application
            // quits once the video ends.
            if (!shouldQuit) 
            {
                // Sends the amount to a method named AnimInApp on the object found by the name
                // "Main Camera".
                GameObject.Find("Main Camera").SendMessage ("AnimInApp", amount);
            }
        }
        else
        {
            Debug.LogWarning("V4VC FAILED!");
        }
    }

    private void OnVideoStarted()
    {
        Debug.Log("On Video Started");
    }

    public void PlayAVideo(bool CloseOnFinish)
    {
        shouldQuit = CloseOnFinish;

        if (CloseOnFinish)
        {
            // When no exit video is ready, the application quits right away instead of waiting for
            // an ad.
            if (AdColony.IsVideoAvailable(zoneIDExit))
            {
                Debug.Log("Play AdColony Video");
                AdColony.ShowVideoAd(zoneIDExit);
            }
            else
            {
                Application.Quit();
                Debug.Log("Video Not Available");
            }
        }
        else
        {
            // Rewarded videos use ZONE_ID; zoneIDLife is not read here.
            if (AdColony.IsV4VCAvailable(ZONE_ID))
            {
                Debug.Log("Play AdColony VideoV4VCAV");
                AdColony.ShowV4VC(false, ZONE_ID);
            }
            else
            {
                AndroidExtension.CallMethod("ShowToast", "Sorry, There arent any videos avaiable!");
                Debug.Log("Video4VC Not Available");
            }
        }
    }

    private void OnVideoFinished(bool ad_was_shown)
    {
        Debug.Log("On Video Finished");
        // The quit depends only on the mode, not on ad_was_shown, so exit mode quits even when no
        // ad was shown.
        if (shouldQuit)
        {
            Application.Quit();
        }
    }
}
