/*
 * Plays a rewarded video if one is ready, with a callback that logs an analytics event and grants
 * the movie reward.
 */
using UnityEngine;
using Firebase.Analytics;

public class BtnMovieCallBack : MonoBehaviour
{
    void OnClick()
    {

        if(AdsManager.Instance.isVideoAvailable())
        {
            // The callback is registered before showVideo, so it is in place when the video runs.
            AdsManager.Instance.setVideorewardCallBack(() =>
            {
                FirebaseAnalytics.LogEvent("VIDEO_PLAY_COUNT");
                Game.getInstance().UpdateReward(ConstentRes.MOVIE_REWARD);
            });

            AdsManager.Instance.showVideo();
        }
        

        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);
    }

}
