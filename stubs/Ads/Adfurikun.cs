// Stand-in for the ADFURIKUN SDK scripts (AdfurikunUtility, AdfurikunMovieRewardUtility): always ready, show nothing;
// the line printed says what would show. An interstitial reports that it closed to the game's object on the next frame
// (AdfurikunIntersAdClose(index), by message, as the SDK does). The game has no receiver for video results (it gives
// the reward when it starts the video), so a video is only printed.
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
    public void showBannerAd(int index)
    {
        Host.Log("ad: Adfurikun banner " + index + " would show");
    }

    public void showIntersAd(GameObject src, int index)
    {
        Host.Log("ad: Adfurikun interstitial " + index + " would show");
        Host.Post(() =>
        {
            if (src != null) src.SendMessage("AdfurikunIntersAdClose", index);
        });
    }
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    GameObject src;

    public void setMovieRewardSrcObject(GameObject obj)
    {
        src = obj;
    }

    public void initializeMovieReward()
    {
    }

    public bool isPreparedMovieReward()
    {
        return true;
    }

    public void playMovieReward()
    {
        Host.Log("ad: Adfurikun reward video would show" + (src != null ? " for " + src.name : ""));
    }
}
