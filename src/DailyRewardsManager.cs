/*
 * Holds one day's reward missions parsed from a service reply, plus absolute times for the next
 * day and the next allowed replacement. The overlay reads it through query methods, and
 * ProgressMissions advances missions after a match and flags the ones newly finished. Analytics
 * events go out for missions that appear or finish. A new instance is built for each successful
 * reply.
 */
using UnityEngine;
using UnityEngine.Analytics;
using SimpleJSON;
using System.Collections.Generic;

public class DailyRewardsManager {
    
    /// <summary>
    /// Player id meaning the reward has no player card.
    /// </summary>
    public const int EMPTY_PLAYER_ID = -1;

    public List<DailyRewardMission> missions;
    public System.DateTime nextDay;
    public System.DateTime nextReplace;

    /// <summary>
    /// Set by SendNewMissionsMetrics and cleared by AnyNewMission on its first read.
    /// </summary>
    public bool newMisions = false;

    /// <summary>
    /// With null data the list stays empty and both times keep DateTime's minimum value, so
    /// IsWaiting is true.
    /// </summary>
    public DailyRewardsManager(JSONNode data) {

        this.missions = new List<DailyRewardMission>();

        if (data == null)
            return;

        // Recorremos el array de misiones y las añadimos
        if (data["missions"] != null) {
            foreach (JSONNode m in data["missions"].Childs) {
                this.missions.Add(new DailyRewardMission(m));
            }
        }
        // Creamos las horas a partir de los segundos que nos da el servicio (contando desde ahora)
        this.nextDay = System.DateTime.Now.AddSeconds(data["next_day"].AsDouble);
        this.nextReplace = System.DateTime.Now.AddSeconds(data["next_replace"].AsDouble);
        SendNewMissionsMetrics();
    }

    /// <summary>
    /// Only coin rewards count, so an empty list gives 0.
    /// </summary>
    public int GetTotalRewardCoins() {

        int prizeCoins = 0;

        foreach (DailyRewardMission m in this.missions) {
            if (m.reward.GetTypeReward() == RewardTypes.Coins) {
                prizeCoins += m.reward.GetQuantity();
            }
        }

        return prizeCoins;
    }

    /// <summary>
    /// Returns the first card id found, so at most one card is reported.
    /// </summary>
    public int GetPlayerRewardID() {
        foreach (DailyRewardMission m in this.missions) {
            int playerId = m.GetPlayerId();
            if (playerId != EMPTY_PLAYER_ID) {
                return playerId;
            }
        }
        return EMPTY_PLAYER_ID;
    }

    public bool IsSpecial() {
        foreach (DailyRewardMission m in this.missions) {
            if (m.isSpecial)
                return true;
        }
        return false;
    }

    /// <summary>
    /// TrueForAll is true for an empty list, so callers check for missions first.
    /// </summary>
    public bool AreAllCompleted() {
        return this.missions.TrueForAll(mis => mis.completa);
    }

    public bool AnyJustDone() {
        foreach (DailyRewardMission m in this.missions) {
            if (m.recienCompleta) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Read-once: a second call returns false until a new instance is built.
    /// </summary>
    public bool AnyNewMission() {
        bool res = newMisions;
        newMisions = false;
        return res;
    }

    public void ClearJustDone() {
        foreach (DailyRewardMission m in this.missions) {
            m.recienCompleta = false;
        }
    }

    public bool IsWaiting() {
        return this.missions == null || this.missions.Count == 0;
    }

    public void ClearMisiones() {
        this.missions.Clear();
    }


    /// <summary>
    /// Sends one event per mission flagged just completed, with rarity 0 when it has no card.
    /// </summary>
    public void SendMetricsOnCompletedMissions () {

        foreach (DailyRewardMission m in missions) {

            // no completadas? pues a por la siguiente
            if (!m.recienCompleta)
                continue;

            int id = m.GetPlayerId();

            int rarity = id == EMPTY_PLAYER_ID ? 0 : CardRepository.Instance.GetCardRarity(id);

            AnalyticsPRINOTRA.Event_Mission_Finished( m.type, m.level, rarity );
        }
    }

    public class MatchStatisticsForRewards {

        public int localScore = 0;
        public int awayScore = 0;
        public int doubleFlips = 0;
        public int tripleFlips = 0;
        public bool isTorneo = false;
        public bool isUltimaRondaTorneo = false;
        public bool isFriend = false;

        /// <summary>
        /// A win needs a strictly higher local score; equal scores, 0-0 included, are a draw.
        /// </summary>
        public bool PartidoGanado {
            get {
                return localScore > awayScore;
            }
        }
        public bool PartidoEmpatado {
            get {
                return localScore == awayScore ;
            }
        }

        public void SetFormVariables(WWWForm form) {
            form.AddField("double_flips", doubleFlips);
            form.AddField("triple_flips", tripleFlips);
        }

        public string ToJSON () {
            return JsonUtility.ToJson(this);
        }

    }

    /// <summary>
    /// Completed missions are skipped, so their counters stop moving. A mission that completes in
    /// this match gets recienCompleta, which drives the overlay's Finished screen.
    /// </summary>
    public void ProgressMissions(MatchStatisticsForRewards stats) {

        if (!Config.areDailyRewardsOpen)
            return;

        foreach (DailyRewardMission m in this.missions) {

            // misiones completadas? a por la siguiente
            if (m.completa) {
                continue;
            }

            ProgressMission(m, stats);

            if (m.completa) {
                m.recienCompleta = true;
            }

        }

    }

    /// <summary>
    /// Types outside 1 to 15 change nothing. Types 4 and 6 are streaks that any other result
    /// resets: a count of 2 after two wins drops to 0 on a draw. Types 12 and 15 overwrite the
    /// count with this match's value instead of adding.
    /// </summary>
    public void ProgressMission(DailyRewardMission mision, MatchStatisticsForRewards stats) {

        switch (mision.type) {

            case 1: {
                if (stats.PartidoGanado) {
                    mision.quantity++;
                }
            }
            break;

            case 2: {
                if (stats.PartidoGanado && stats.isFriend) {
                    mision.quantity++;
                }
            }
            break;

            case 3: {
                if (stats.PartidoGanado && stats.isTorneo) {
                    mision.quantity++;
                }
            }
            break;

            case 4: {
                if (stats.PartidoGanado) {
                    mision.quantity++;
                }
                else {
                    mision.quantity = 0;
                }
            }
            break;

            case 5: {
                if (stats.PartidoEmpatado)
                {
                    mision.quantity++;
                }
            }
            break;

            case 6: {
                if (stats.PartidoEmpatado) {
                    mision.quantity++;
                }
                else {
                    mision.quantity = 0;
                }
            }
            break;

            case 7: {
                if (stats.isTorneo) {
                    mision.quantity++;
                }
            }
            break;

            case 8: {
                if (stats.PartidoGanado && stats.isUltimaRondaTorneo) {
                    mision.quantity++;
                }
            }
            break;

            case 9: {
                mision.quantity += stats.localScore;
            }
            break;

            case 10: {
                if (stats.isFriend) {
                    mision.quantity += stats.localScore;
                }
            }
            break;

            case 11: {
                if (stats.isTorneo) {
                    mision.quantity += stats.localScore;
                }
            }
            break;

            case 12: {
                mision.quantity = stats.localScore;
            }
            break;

            case 13: {
                mision.quantity += stats.doubleFlips;
            }
            break;

            case 14: {
                mision.quantity += stats.tripleFlips;
            }
            break;

            case 15: {
                mision.quantity = stats.doubleFlips;
            }
            break;

        }

    }

    /// <summary>
    /// newMisions is true only when every mission is new, or when the list is empty. Each new
    /// mission sends one appear event and is then marked seen.
    /// </summary>
    public void SendNewMissionsMetrics () {

        this.newMisions = this.missions.TrueForAll(m => m.primeraVez);

        foreach (DailyRewardMission m in this.missions) {

            // si no es la primera vez, fuera y seguimos
            if (!m.primeraVez) {
                continue;
            }

            int id = m.GetPlayerId();
            int rarity = id > 0 ? CardRepository.Instance.GetCardRarity(id) : 0;

            AnalyticsPRINOTRA.Event_Mission_Appear(m.type, m.level, rarity);

            m.primeraVez = false;
        }

    }
}
