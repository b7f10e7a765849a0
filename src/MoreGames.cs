/*
 * Opens a store page chosen by platform when clicked and records each click as an analytics event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class MoreGames : MonoBehaviour
{
    public string AndroidAmazonLink;
    public string AndroidLink;

    public string DefaultLink;
    public string GameHouseLink;
    public string IOSLink;
    public string IWINLink;
    public string MacAppStoreLink;
    public string MacLink;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Only Windows, macOS, Android and iOS players open a link; on any other platform nothing
    /// opens, but the MoreGames event is still sent with this object's name.
    /// </summary>
    public void Click()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            Application.OpenURL(DefaultLink);
        }
        if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            Application.OpenURL(MacLink);
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(AndroidLink);
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(IOSLink);
        }
        Analytics.CustomEvent("MoreGames", new Dictionary<string, object> { { "Game", name } });
    }
}
