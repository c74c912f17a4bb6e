/*
 * Opens the rewards overlay, which makes it choose a screen, and hides the banner.
 */
using UnityEngine;

public class DailyRewardsHomeButton : MonoBehaviour {

    public void OpenRewardsOverlay()
    {
        DailyRewardOverlayController.instance.gameObject.SetActive(true);
        Banner.instance.OcultarBanner ();
    }
}
