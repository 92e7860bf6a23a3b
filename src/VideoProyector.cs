/*
 * Points a Unity VideoPlayer at a link taken from the input field, or from the serialized string
 * when no field is assigned, then loops it and optionally plays it. Links carrying dl=0 are
 * rewritten first, and goToHide is hidden when a link is applied and shown again when the player
 * reports an error.
 */
using System;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.Networking;
using TMPro;

[Serializable]
public class VideoProyector
{
    public VideoPlayer videoScreen;
    public TMP_InputField url;
    public string _url;
    public GameObject goToHide;

    public void SetProyector(bool autoPlay = true)
    {
        // Unity's object bool check sends an unassigned or destroyed field to _url.
        var originalUrl = url ? url.text : _url;

        // Empty input leaves the player unchanged and attaches no error handler.
        if(string.IsNullOrEmpty(originalUrl))
            return;

        try
        {
            videoScreen.url = ProccesateVideoUrl(originalUrl);
            videoScreen.isLooping = true;

            videoScreen.errorReceived += VideoPlayer_errorReceived;

            if(autoPlay)
                videoScreen.Play();
        }
        catch (Exception exception)
        {
            Debug.Log(exception.ToString());
        }
    }

    private void VideoPlayer_errorReceived(VideoPlayer source, string message)
    {
        Debug.Log(message);
        
        if(goToHide)
            goToHide.SetActive(true);

        // Detaching here means each subscription reacts to only one error.
        videoScreen.errorReceived -= VideoPlayer_errorReceived;
    }

    private string ProccesateVideoUrl(string originalUrl)
    {
        Debug.Log("Before: " + originalUrl);

        string finalUrl = originalUrl;
        
        if(goToHide && !string.IsNullOrEmpty(originalUrl))
            goToHide.SetActive(false);

        if(originalUrl.Contains("dl=0"))
        {   
            // For example, "?dl=0" becomes "?dl=1".
            finalUrl = originalUrl.Replace("dl=0", "dl=1");

            // The host swap runs only on a link that had the dl=0 marker; any other link is kept as it is.
            if(finalUrl.Contains("www."))
            {
                finalUrl = finalUrl.Replace("www.", "dl.");
            }
        }

        Debug.Log("After: " + finalUrl);
        return finalUrl;
    }
}
