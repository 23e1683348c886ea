// Stand-in for the SocialConnector plugin (the phone's share sheet): sharing prints what would be shared.
using UnityEngine;

namespace SocialConnector
{
    public static class SocialConnector
    {
        public static void Share(string text, string url, string imagePath)
        {
            Host.Log("share: \"" + text + "\" " + url + (string.IsNullOrEmpty(imagePath) ? "" : " image " + imagePath));
        }
    }
}
