/*
 * Sends the DailyRewards requests (fetch, replace a mission, collect the reward) through
 * Services.instance and handles the replies. On a correct status, a reply rebuilds
 * User.instance.dailyRewardsData. On any status it reloads the overlay and header and removes the
 * spinner.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SimpleJSON;

public static class ServicesDailyRewards {

    static private string service = "DailyRewards";

    // ------------------------------
    // -------- Peticiones ----------
    // ------------------------------

    public static void GetData() {
        string method = "getData";
        WWWForm form = new WWWForm();

        Services.instance.GetService(service, method, form, GeneralCB);
    }

    /// <summary>
    /// Keeps the mission until ReplaceCB, so the analytics event can describe it after the data is
    /// replaced.
    /// </summary>
    static private DailyRewardMission replacingMission;

    public static void Replace(DailyRewardMission mission) {
        WWWForm form = new WWWForm();
        form.AddField("id", mission.id.ToString());
        string method = "replace";

        replacingMission = mission;
        Services.instance.GetService(service, method, form, ReplaceCB);
    }

    public static void ReceiveReward() {
        WWWForm form = new WWWForm();
        string method = "getReward";

        Services.instance.GetService(service, method, form, RewardCB);
    }

    static void ReplaceCB(JSONNode response) {

        GeneralCB(response);

        if (Services.IsCorrectStatus(response["status"].AsInt)) {

            int playerId = replacingMission.GetPlayerId();
            int rarity = playerId > 0 ? CardRepository.Instance.GetCardRarity(playerId) : 0;

            AnalyticsPRINOTRA.Event_Replace_Mission_Video(replacingMission.type, replacingMission.level, rarity);
        }
        
        replacingMission = null;
    }

    /// <summary>
    /// Reload and spinner removal run on failure too, so the UI is released either way; failure
    /// keeps the old data.
    /// </summary>
    static void GeneralCB (JSONNode response) {
        if (Services.IsCorrectStatus(response["status"].AsInt)) {
            User.instance.dailyRewardsData = new DailyRewardsManager(response);
        }
        DailyRewardOverlayController.instance.Reload();
        UserHeaderInfo.instance.SetupDailyRewards();

        UIOverlayManager.DestroySpinner();
    }

    static void RewardCB (JSONNode response) {  
        if (Services.IsCorrectStatus(response["status"].AsInt)) {

            User user = User.instance;

            // Sumamos monedas
            int coins = user.dailyRewardsData.GetTotalRewardCoins();
            user.coins += coins;
            UserHeaderInfo.instance.UpdateCoins();

            // Sumamos jugador
            int playerId = user.dailyRewardsData.GetPlayerRewardID();
            int rarity;
            if (playerId > 0) {
                user.AddPlayer(playerId, false);
                rarity = CardRepository.Instance.GetCardRarity(playerId);
            }
            else {
                rarity = 0;
            }

            // actualizamos los datos
            User.instance.dailyRewardsData = new DailyRewardsManager(response);

            // The last argument is 1 when rarity is non-zero, else 0.
            AnalyticsPRINOTRA.Event_Get_Prize_Missions(rarity, coins, rarity == 0 ? 0 : 1);

        } else {
            // Clearing the missions sends the Reload below down the overlay's no-missions path.
            User.instance.dailyRewardsData.ClearMisiones();
        }

        DailyRewardOverlayController.instance.Reload();
        UserHeaderInfo.instance.SetupDailyRewards();

        UIOverlayManager.DestroySpinner();
    }

}
