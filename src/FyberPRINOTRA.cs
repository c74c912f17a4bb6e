/*
 * Wraps rewarded videos from the Fyber SDK in a singleton that persists across scenes. Start
 * initialises the SDK and RequestVideo asks for an ad. OnAdAvailable stores the ad, and ShowVideo
 * plays it once with a callback. OnAdFinished runs that callback only on an OK result.
 * DoubleCoinsCallback is a ready-made callback that reports the doubled coins.
 */
using System;
using UnityEngine;
using FyberPlugin;
using LitJson;
using Tapjoy;

public class FyberPRINOTRA : MonoBehaviour
{
    public static FyberPRINOTRA instance;

    private FyberPlugin.Ad rewardedVideoAd;
    private System.Action callback;

    private void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        instance = this;
    }

    private void Start()
    {
        string appId = "YOUR_FYBER_APP_ID";
        Fyber.With(appId).Start();
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable stops the static SDK events from
        // reaching a disabled component.
        FyberCallback.NativeError += OnNativeExceptionReceivedFromSDK;
        FyberCallback.AdAvailable += OnAdAvailable;
        FyberCallback.AdFinished += OnAdFinished;
    }

    private void OnDisable()
    {
        FyberCallback.NativeError -= OnNativeExceptionReceivedFromSDK;
        FyberCallback.AdAvailable -= OnAdAvailable;
        FyberCallback.AdFinished -= OnAdFinished;
    }

    private void OnAdAvailable(FyberPlugin.Ad ad)
    {
        switch (ad.AdFormat)
        {
            // Only rewarded videos are kept, and a newer one replaces the stored one.
            case AdFormat.REWARDED_VIDEO:
                rewardedVideoAd = ad;
                break;
        }
    }

    private void OnAdFinished(AdResult result)
    {
        switch (result.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                Debug.Log("rewarded video closed with result: " + result.Status + "and message: " + result.Message);
                break;
        }

        // The callback runs only for an ad watched to the end, and is then cleared so it runs only once.
        if(callback != null && result.Status == AdStatus.OK)
        {
            callback();
        }

        // The callback is cleared on every result, so a video that fails or is aborted loses it.
        this.callback = null;
    }

    public static void DoubleCoinsCallback()
    {
        GameManager gm = GameManager.instance;
        // For example, a score of 7 with coinsFlip 2 reports 14 coins.
        int coinsDuplicado = gm.userPlayer.score * Config.coinsFlip;

        Services.instance.SendVideoSeen(coinsDuplicado);

        // Logs the league when it is above zero, otherwise the legendRank. The amount logged is
        // coinsWin / 2 in integer division: 100 gives 50, and 101 also gives 50.
        if (User.instance.league > 0)
        {
            AnalyticsPRINOTRA.Event_Coins_Won_double_finish_game(Config.coinsWin / 2, User.instance.league);
        }
        else
        {
            AnalyticsPRINOTRA.Event_Coins_Won_double_finish_game(Config.coinsWin / 2, User.instance.legendRank);
        }

    }

    public void OnNativeExceptionReceivedFromSDK(string message)
    {
        Debug.Log("Fyber native error: " + message);
    }

    public void RequestVideo(bool showToast = true)
    {
        RewardedVideoRequester.Create()
          .NotifyUserOnCompletion(showToast)
          .Request();
    }

    public void ShowVideo(System.Action cb) {
        // With no stored ad nothing plays and cb is not kept. The ad is cleared after it starts,
        // so each ad plays once and another RequestVideo is needed.
        if(rewardedVideoAd != null)
        {
            this.callback = cb;
            this.rewardedVideoAd.Start();
            this.rewardedVideoAd = null;
        }

    }

}
