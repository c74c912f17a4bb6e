/*
 * Test component: when enabled it subscribes to Fyber's AdAvailable event and tries to play a
 * stored rewarded video; when disabled it unsubscribes.
 */
using UnityEngine;
using FyberPlugin;

public class videoPrueba : MonoBehaviour {

    private FyberPlugin.Ad rewardedVideoAd;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnEnable()
    {
        FyberCallback.AdAvailable += OnAdAvailable;
        Debug.Log("************VA VIDEO*************");
        // This runs right after subscribing, so a video plays only if an ad arrived during an
        // earlier enable.
        ShowVideo();
    }

    private void OnDisable()
    {
        FyberCallback.AdAvailable -= OnAdAvailable;
        Debug.Log("************NO VA VIDEO*************");
    }

    private void OnAdAvailable(FyberPlugin.Ad ad)
    {
        switch (ad.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                rewardedVideoAd = ad;
                break;

        }
    }


    public void ShowVideo()
    {
        if (rewardedVideoAd != null)
        {
            Debug.Log("************REPRODUCCION*************");
            this.rewardedVideoAd.Start();
            // Cleared after starting, so each ad plays once.
            this.rewardedVideoAd = null;
        }
    }
}
