/*
 * Holds a fixed table of thirty team records, keyed by the integer IDs 1 to 30, and turns their
 * fields into display names and Unity Color values on request. Each record stores display names
 * and hex color strings. The table is built lazily. Every team lookup goes through
 * GetTeamConfiguration, which calls SetupTeamConfiguration to fill the static dictionary on first
 * use and then reads from it, returning an all-null record for unknown IDs. The color getters pick
 * one string field of a record and pass it through GetColor. The away-team color choice checks a
 * static list of ID pairs to decide between the main and the secondary match color. Separate
 * factory methods build court-only records for playoff, finals and special-rule games without
 * touching the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Static, so there is no instance to construct. All state lives in the lazily built dictionary and
/// the static pair list further down, and every caller shares them.
/// </summary>
public static class MELTANIAUtil
{

    /// <summary>
    /// Plain value type. A record fetched from the table reaches the caller as a copy, so changing
    /// one of its fields alters only the caller's copy and never the stored entry. A default
    /// instance has every field null, which is what unknown IDs get and what the court-only
    /// factories leave in the fields they do not set.
    /// </summary>
    public struct TeamConfiguration
    {
        /// <summary>
        /// Hex strings in "#rrggbb" form, read through GetColor. The getters return this general
        /// color when inMatch is false.
        /// </summary>
        public string mainColor;
        /// <summary>
        /// Chosen over mainColor when a getter runs with inMatch true. It is also the value
        /// GetColorFieldSelected and the away-team color lookup return for the main color.
        /// </summary>
        public string mainMatchColor;
        /// <summary>
        /// The name is kept as spelled. The general secondary color is read by
        /// GetColorSecundarioTeam when inMatch is false, and the match variant on the next line
        /// when inMatch is true.
        /// </summary>
        public string secundaryColor;
        public string secundaryMatchColor;
        /// <summary>
        /// Contrast colors have their own getters and no in-match switch, so the same value serves
        /// inside and outside a match.
        /// </summary>
        public string mainConstractColor;
        public string secundaryConstractColor;
        /// <summary>
        /// Name fields are stored in upper case and returned as stored. getTeamFullName joins the
        /// first and last names with one space.
        /// </summary>
        public string acronymTeam;
        public string firstNameTeam;
        public string lastNameTeam;

        /// <summary>
        /// Court fields are shared with the playoff, finals and special-match factories, which fill
        /// only these. Any of them can be null: overPaintAreaColor is null for most teams and
        /// paintAreaColor is null for ID 17, so a reader of these fields can receive null.
        /// </summary>
        public string courtColor;
        public string paintAreaColor;
        /// <summary>
        /// Only IDs 4, 13, 14, 15, 16, 18, 22 and 24 set this, along with the BLOCK_MATCH and
        /// BONUS_MATCH special courts. Everywhere else it is null.
        /// </summary>
        public string overPaintAreaColor;
        public string paintLinesColor;
        public string threePointsLineColor;
        public string courtMiddleLineColor;
        /// <summary>
        /// All thirty team records assign the same string here. The court-only factories leave it
        /// null.
        /// </summary>
        public string fieldSelectedColor;
    }

    /// <summary>
    /// Stays null until the first lookup, and being non-null is the only sign that the table has
    /// been filled. Keys are the team IDs 1 to 30, added once each by SetupTeamConfiguration.
    /// </summary>
    static Dictionary<int, TeamConfiguration> teamConfigurationCollection;

    /// <summary>
    /// Every team getter below funnels through here, so the table is always filled before it is
    /// read. Example: GetTeamConfiguration(31) finds no key and returns a default record, so
    /// getTeamAcronymById(31) gives null and GetColor receives a null string.
    /// </summary>
    public static TeamConfiguration GetTeamConfiguration(int teamID)
    {
        // Cheap after the first call, because setup returns as soon as the dictionary exists.
        SetupTeamConfiguration();
        // Guard before the indexer, which would throw KeyNotFoundException for any ID outside 1 to
        // 30, such as 0 or a negative value.
        if(!teamConfigurationCollection.ContainsKey(teamID))
        {
            // Missing IDs get an empty record instead of an exception. Callers then see null names
            // and null color strings.
            return new TeamConfiguration();
        }
        // The indexer hands back a copy of the stored struct.
        return teamConfigurationCollection[teamID];
    }

    /// <summary>
    /// Builds all thirty records in one pass, with one block per ID. Each block creates a record,
    /// fills its fields and adds it under its ID.
    /// </summary>
    static void SetupTeamConfiguration()
    {
        // This null check is the only thing that stops a rebuild. Once the dictionary exists it is
        // reused and never refilled.
        if (teamConfigurationCollection != null)
        {
            return;
        }

        // Assigned before any Add, so the early return above applies on every later call.
        // Dictionary.Add throws ArgumentException on a repeated key, so each added block must use
        // an ID not yet present.
        teamConfigurationCollection = new Dictionary<int, TeamConfiguration>();

        // Every block follows the same order: a new default record, the six team colors, the three
        // name fields, the seven court fields, then Add. Any field a block leaves unassigned stays
        // null.
        TeamConfiguration bosConfig = new TeamConfiguration();
        bosConfig.mainColor = "#008348";
        bosConfig.mainMatchColor = "#008348";
        bosConfig.secundaryColor = "#bb9753";
        bosConfig.secundaryMatchColor = "#bb9753";
        bosConfig.mainConstractColor = "#ebebeb";
        bosConfig.secundaryConstractColor = "#2f2f2f";
        bosConfig.acronymTeam = "BOS";
        bosConfig.firstNameTeam = "BOSTON";
        bosConfig.lastNameTeam = "CELTICS";
        bosConfig.courtColor = "#008348";
        bosConfig.paintAreaColor = "#008348";
        // A null here means the team has no separate over-paint color. Most blocks assign null
        // explicitly rather than relying on the default.
        bosConfig.overPaintAreaColor = null;
        bosConfig.paintLinesColor = "#ffffff";
        bosConfig.threePointsLineColor = "#ffffff";
        bosConfig.courtMiddleLineColor = "#ffffff";
        bosConfig.fieldSelectedColor = "#ff00ff";

        // IDs run consecutively from 1 to 30 in the order the blocks appear. This is the same
        // range GetRandomTeamID draws from and the pair list uses.
        teamConfigurationCollection.Add(1, bosConfig);

        TeamConfiguration brkConfig = new TeamConfiguration();
        brkConfig.mainColor = "#969696";
        brkConfig.mainMatchColor = "#252525";
        brkConfig.secundaryColor = "#434343";
        brkConfig.secundaryMatchColor = "#5d5d5d";
        brkConfig.mainConstractColor = "#ebebeb";
        brkConfig.secundaryConstractColor = "#2f2f2f";
        brkConfig.acronymTeam = "BKN";
        brkConfig.firstNameTeam = "BROOKLYN";
        brkConfig.lastNameTeam = "NETS";
        brkConfig.courtColor = "#131f26";
        brkConfig.paintAreaColor = "#131f26";
        brkConfig.overPaintAreaColor = null;
        brkConfig.paintLinesColor = "#ffffff";
        brkConfig.threePointsLineColor = "#ffffff";
        brkConfig.courtMiddleLineColor = "#ffffff";
        brkConfig.fieldSelectedColor = "#ff00ff";

        // Here mainColor and mainMatchColor differ, so the inMatch flag changes the result for ID
        // 2. In the block above, ID 1 stores equal strings in both.
        teamConfigurationCollection.Add(2, brkConfig);

        TeamConfiguration nykConfig = new TeamConfiguration();
        nykConfig.mainColor = "#f68428";
        nykConfig.mainMatchColor = "#e76120";
        nykConfig.secundaryColor = "#006bb6";
        nykConfig.secundaryMatchColor = "#006bb6";
        nykConfig.mainConstractColor = "#ebebeb";
        nykConfig.secundaryConstractColor = "#ffffff";
        nykConfig.acronymTeam = "NYK";
        nykConfig.firstNameTeam = "NEW YORK";
        nykConfig.lastNameTeam = "NICKS";
        nykConfig.courtColor = "#006bb6";
        nykConfig.paintAreaColor = "#f68428";
        nykConfig.overPaintAreaColor = null;
        nykConfig.paintLinesColor = "#ffffff";
        nykConfig.threePointsLineColor = "#ffffff";
        nykConfig.courtMiddleLineColor = "#ffffff";
        nykConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(3, nykConfig);

        TeamConfiguration phiConfig = new TeamConfiguration();
        phiConfig.mainColor = "#0067b1";
        phiConfig.mainMatchColor = "#0067b1";
        phiConfig.secundaryColor = "#ed174f";
        phiConfig.secundaryMatchColor = "#ed174f";
        phiConfig.mainConstractColor = "#ebebeb";
        phiConfig.secundaryConstractColor = "#ffffff";
        phiConfig.acronymTeam = "PHI";
        phiConfig.firstNameTeam = "PHILADELPHIA";
        phiConfig.lastNameTeam = "76ERS";
        phiConfig.courtColor = "#0067b1";
        phiConfig.paintAreaColor = "#ed174f";
        phiConfig.overPaintAreaColor = "#0067b1";
        phiConfig.paintLinesColor = "#ffffff";
        phiConfig.threePointsLineColor = "#ffffff";
        phiConfig.courtMiddleLineColor = "#ffffff";
        phiConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(4, phiConfig);

        TeamConfiguration torConfig = new TeamConfiguration();
        torConfig.mainColor = "#ce1141";
        torConfig.mainMatchColor = "#ce1141";
        torConfig.secundaryColor = "#231f20";
        torConfig.secundaryMatchColor = "#bb9753";
        torConfig.mainConstractColor = "#ebebeb";
        torConfig.secundaryConstractColor = "#2f2f2f";
        torConfig.acronymTeam = "TOR";
        torConfig.firstNameTeam = "TORONTO";
        torConfig.lastNameTeam = "RAPTORS";
        torConfig.courtColor = "#ce1141";
        torConfig.paintAreaColor = "#ce1141";
        torConfig.overPaintAreaColor = null;
        torConfig.paintLinesColor = "#ffffff";
        torConfig.threePointsLineColor = "#ffffff";
        torConfig.courtMiddleLineColor = "#ffffff";
        torConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(5, torConfig);

        TeamConfiguration chiConfig = new TeamConfiguration();
        chiConfig.mainColor = "#ce1141";
        chiConfig.mainMatchColor = "#ce1141";
        chiConfig.secundaryColor = "#071922";
        chiConfig.secundaryMatchColor = "#252525";
        chiConfig.mainConstractColor = "#ebebeb";
        chiConfig.secundaryConstractColor = "#2f2f2f";
        chiConfig.acronymTeam = "CHI";
        chiConfig.firstNameTeam = "CHICAGO";
        chiConfig.lastNameTeam = "BULLS";
        chiConfig.courtColor = "#071922";
        chiConfig.paintAreaColor = "#ce1141";
        chiConfig.overPaintAreaColor = null;
        chiConfig.paintLinesColor = "#ffffff";
        chiConfig.threePointsLineColor = "#ce1141";
        chiConfig.courtMiddleLineColor = "#ffffff";
        chiConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(6, chiConfig);

        TeamConfiguration cleConfig = new TeamConfiguration();
        cleConfig.mainColor = "#fdbb30";
        cleConfig.mainMatchColor = "#8e0b41";
        cleConfig.secundaryColor = "#002D62";
        cleConfig.secundaryMatchColor = "#fdb827";
        cleConfig.mainConstractColor = "#2f2f2f";
        cleConfig.secundaryConstractColor = "#ffffff";
        cleConfig.acronymTeam = "CLE";
        cleConfig.firstNameTeam = "CLEVELAND";
        cleConfig.lastNameTeam = "CAVALIERS";
        cleConfig.courtColor = "#093161";
        cleConfig.paintAreaColor = "#8e0b41";
        cleConfig.overPaintAreaColor = null;
        cleConfig.paintLinesColor = "#fdbb30";
        cleConfig.threePointsLineColor = "#8e0b41";
        cleConfig.courtMiddleLineColor = "#8e0b41";
        cleConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(7, cleConfig);

        TeamConfiguration detConfig = new TeamConfiguration();
        detConfig.mainColor = "#0064b4";
        detConfig.mainMatchColor = "#0064b4";
        detConfig.secundaryColor = "#de0046";
        detConfig.secundaryMatchColor = "#de0046";
        detConfig.mainConstractColor = "#ebebeb";
        detConfig.secundaryConstractColor = "#ffffff";
        detConfig.acronymTeam = "DET";
        detConfig.firstNameTeam = "DETROIT";
        detConfig.lastNameTeam = "PISTONS";
        detConfig.courtColor = "#de0046";
        detConfig.paintAreaColor = "#0064b4";
        detConfig.overPaintAreaColor = null;
        detConfig.paintLinesColor = "#ffffff";
        detConfig.threePointsLineColor = "#ffffff";
        detConfig.courtMiddleLineColor = "#ffffff";
        detConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(8, detConfig);

        TeamConfiguration indConfig = new TeamConfiguration();
        indConfig.mainColor = "#fdba31";
        indConfig.mainMatchColor = "#0049a0";
        indConfig.secundaryColor = "#002d62";
        indConfig.secundaryMatchColor = "#fdb827";
        indConfig.mainConstractColor = "#2f2f2f";
        indConfig.secundaryConstractColor = "#2f2f2f";
        indConfig.acronymTeam = "IND";
        indConfig.firstNameTeam = "INDIANA";
        indConfig.lastNameTeam = "PACERS";
        indConfig.courtColor = "#002d62";
        indConfig.paintAreaColor = "#002d62";
        indConfig.overPaintAreaColor = null;
        indConfig.paintLinesColor = "#ffffff";
        indConfig.threePointsLineColor = "#ffffff";
        indConfig.courtMiddleLineColor = "#ffffff";
        indConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(9, indConfig);

        TeamConfiguration milConfig = new TeamConfiguration();
        milConfig.mainColor = "#dfcaa3";
        milConfig.mainMatchColor = "#00471b";
        milConfig.secundaryColor = "#00471b";
        milConfig.secundaryMatchColor = "#bb9753";
        milConfig.mainConstractColor = "#2f2f2f";
        milConfig.secundaryConstractColor = "#2f2f2f";
        milConfig.acronymTeam = "MIL";
        milConfig.firstNameTeam = "MILWAUKEE";
        milConfig.lastNameTeam = "BUCKS";
        milConfig.courtColor = "#00471b";
        milConfig.paintAreaColor = "#00471b";
        milConfig.overPaintAreaColor = null;
        milConfig.paintLinesColor = "#ffffff";
        milConfig.threePointsLineColor = "#ffffff";
        milConfig.courtMiddleLineColor = "#ffffff";
        milConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(10, milConfig);

        TeamConfiguration atlConfig = new TeamConfiguration();
        atlConfig.mainColor = "#d93838";
        atlConfig.mainMatchColor = "#d93838";
        atlConfig.secundaryColor = "#231f20";
        atlConfig.secundaryMatchColor = "#252525";
        atlConfig.mainConstractColor = "#ebebeb";
        atlConfig.secundaryConstractColor = "#2f2f2f";
        atlConfig.acronymTeam = "ATL";
        atlConfig.firstNameTeam = "ATLANTA";
        atlConfig.lastNameTeam = "HAWKS";
        atlConfig.courtColor = "#071922";
        atlConfig.paintAreaColor = "#d93838";
        atlConfig.overPaintAreaColor = null;
        atlConfig.paintLinesColor = "#ffffff";
        atlConfig.threePointsLineColor = "#ffffff";
        atlConfig.courtMiddleLineColor = "#ffffff";
        atlConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(11, atlConfig);

        TeamConfiguration chaConfig = new TeamConfiguration();
        chaConfig.mainColor = "#008ca8";
        chaConfig.mainMatchColor = "#4e3fa1";
        chaConfig.secundaryColor = "#1d1160";
        chaConfig.secundaryMatchColor = "#00a7c8";
        chaConfig.mainConstractColor = "#ebebeb";
        chaConfig.secundaryConstractColor = "#ffffff";
        chaConfig.acronymTeam = "CHA";
        chaConfig.firstNameTeam = "CHARLOTTE";
        chaConfig.lastNameTeam = "HORNETS";
        chaConfig.courtColor = "#008ca8";
        chaConfig.paintAreaColor = "#1d1160";
        chaConfig.overPaintAreaColor = null;
        chaConfig.paintLinesColor = "#ffffff";
        chaConfig.threePointsLineColor = "#008ca8";
        chaConfig.courtMiddleLineColor = "#ffffff";
        chaConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(12, chaConfig);

        TeamConfiguration miaConfig = new TeamConfiguration();
        miaConfig.mainColor = "#98012e";
        miaConfig.mainMatchColor = "#98012e";
        miaConfig.secundaryColor = "#231f20";
        miaConfig.secundaryMatchColor = "#fdb827";
        miaConfig.mainConstractColor = "#ebebeb";
        miaConfig.secundaryConstractColor = "#2f2f2f";
        miaConfig.acronymTeam = "MIA";
        miaConfig.firstNameTeam = "MIAMI";
        miaConfig.lastNameTeam = "HEAT";
        miaConfig.courtColor = "#071922";
        miaConfig.paintAreaColor = "#98012e";
        miaConfig.overPaintAreaColor = "#e49f30";
        miaConfig.paintLinesColor = "#071922";
        miaConfig.threePointsLineColor = "#071922";
        miaConfig.courtMiddleLineColor = "#ffffff";
        miaConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(13, miaConfig);

        TeamConfiguration orlConfig = new TeamConfiguration();
        orlConfig.mainColor = "#0076C0";
        orlConfig.mainMatchColor = "#0077c0";
        orlConfig.secundaryColor = "#231F20";
        orlConfig.secundaryMatchColor = "#252525";
        orlConfig.mainConstractColor = "#ebebeb";
        orlConfig.secundaryConstractColor = "#2f2f2f";
        orlConfig.acronymTeam = "ORL";
        orlConfig.firstNameTeam = "ORLANDO";
        orlConfig.lastNameTeam = "MAGIC";
        orlConfig.courtColor = "#071922";
        orlConfig.paintAreaColor = "#071922";
        orlConfig.overPaintAreaColor = "#0077c0";
        orlConfig.paintLinesColor = "#ffffff";
        orlConfig.threePointsLineColor = "#071922";
        orlConfig.courtMiddleLineColor = "#ffffff";
        orlConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(14, orlConfig);

        TeamConfiguration wasConfig = new TeamConfiguration();
        wasConfig.mainColor = "#e51937";
        wasConfig.mainMatchColor = "#e51937";
        wasConfig.secundaryColor = "#002a5c";
        wasConfig.secundaryMatchColor = "#0049a0";
        wasConfig.mainConstractColor = "#ebebeb";
        wasConfig.secundaryConstractColor = "#ffffff";
        wasConfig.acronymTeam = "WAS";
        wasConfig.firstNameTeam = "WASHINGTON";
        wasConfig.lastNameTeam = "WIZARDS";
        wasConfig.courtColor = "#e51937";
        wasConfig.paintAreaColor = "#002a5c";
        wasConfig.overPaintAreaColor = "#e51937";
        wasConfig.paintLinesColor = "#ffffff";
        wasConfig.threePointsLineColor = "#002a5c";
        wasConfig.courtMiddleLineColor = "#ffffff";
        wasConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(15, wasConfig);

        TeamConfiguration dalConfig = new TeamConfiguration();
        dalConfig.mainColor = "#007dc5";
        dalConfig.mainMatchColor = "#007dc5";
        dalConfig.secundaryColor = "#00285e";
        dalConfig.secundaryMatchColor = "#252525";
        dalConfig.mainConstractColor = "#ebebeb";
        dalConfig.secundaryConstractColor = "#2f2f2f";
        dalConfig.acronymTeam = "DAL";
        dalConfig.firstNameTeam = "DALLAS";
        dalConfig.lastNameTeam = "MAVERICKS";
        dalConfig.courtColor = "#00285e";
        dalConfig.paintAreaColor = "#00285e";
        dalConfig.overPaintAreaColor = "#007dc5";
        dalConfig.paintLinesColor = "#ffffff";
        dalConfig.threePointsLineColor = "#00285e";
        dalConfig.courtMiddleLineColor = "#ffffff";
        dalConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(16, dalConfig);

        TeamConfiguration houConfig = new TeamConfiguration();
        houConfig.mainColor = "#ce1141";
        houConfig.mainMatchColor = "#ce1141";
        houConfig.secundaryColor = "#061922";
        houConfig.secundaryMatchColor = "#fdb827";
        houConfig.mainConstractColor = "#ebebeb";
        houConfig.secundaryConstractColor = "#2f2f2f";
        houConfig.acronymTeam = "HOU";
        houConfig.firstNameTeam = "HOUSTON";
        houConfig.lastNameTeam = "ROCKETS";
        houConfig.courtColor = "#ce1141";
        // ID 17 leaves paintAreaColor null as well as overPaintAreaColor. It is the only team
        // record whose paint area has no color string.
        houConfig.paintAreaColor = null;
        houConfig.overPaintAreaColor = null;
        houConfig.paintLinesColor = "#ce1141";
        houConfig.threePointsLineColor = "#ce1141";
        houConfig.courtMiddleLineColor = "#ce1141";
        houConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(17, houConfig);

        TeamConfiguration memConfig = new TeamConfiguration();
        memConfig.mainColor = "#628bbc";
        memConfig.mainMatchColor = "#628bbc";
        memConfig.secundaryColor = "#00285e";
        memConfig.secundaryMatchColor = "#fdb827";
        memConfig.mainConstractColor = "#ebebeb";
        memConfig.secundaryConstractColor = "#2f2f2f";
        memConfig.acronymTeam = "MEM";
        memConfig.firstNameTeam = "MEMPHIS";
        memConfig.lastNameTeam = "GRIZZLIES";
        memConfig.courtColor = "#002b5c";
        memConfig.paintAreaColor = "#ecb73b";
        memConfig.overPaintAreaColor = "#002b5c";
        memConfig.paintLinesColor = "#628bbc";
        memConfig.threePointsLineColor = "#628bbc";
        memConfig.courtMiddleLineColor = "#ffffff";
        memConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(18, memConfig);

        TeamConfiguration nopConfig = new TeamConfiguration();
        nopConfig.mainColor = "#e51937";
        nopConfig.mainMatchColor = "#e51937";
        nopConfig.secundaryColor = "#002b5c";
        nopConfig.secundaryMatchColor = "#bb9753";
        nopConfig.mainConstractColor = "#ebebeb";
        nopConfig.secundaryConstractColor = "#ffffff";
        nopConfig.acronymTeam = "NOP";
        nopConfig.firstNameTeam = "NEW ORLEANS";
        nopConfig.lastNameTeam = "PELICANS";
        nopConfig.courtColor = "#002b5c";
        nopConfig.paintAreaColor = "#ac975e";
        nopConfig.overPaintAreaColor = null;
        nopConfig.paintLinesColor = "#002b5c";
        nopConfig.threePointsLineColor = "#ffffff";
        nopConfig.courtMiddleLineColor = "#ffffff";
        nopConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(19, nopConfig);

        TeamConfiguration sasConfig = new TeamConfiguration();
        sasConfig.mainColor = "#c4ced4";
        sasConfig.mainMatchColor = "#252525";
        sasConfig.secundaryColor = "#231f20";
        sasConfig.secundaryMatchColor = "#5d5d5d";
        sasConfig.mainConstractColor = "#2f2f2f";
        sasConfig.secundaryConstractColor = "#2f2f2f";
        sasConfig.acronymTeam = "SAS";
        sasConfig.firstNameTeam = "SAN ANTONIO";
        sasConfig.lastNameTeam = "SPURS";
        sasConfig.courtColor = "#131f26";
        sasConfig.paintAreaColor = "#131f26";
        sasConfig.overPaintAreaColor = null;
        sasConfig.paintLinesColor = "#ffffff";
        sasConfig.threePointsLineColor = "#ffffff";
        sasConfig.courtMiddleLineColor = "#ffffff";
        sasConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(20, sasConfig);

        TeamConfiguration denConfig = new TeamConfiguration();
        denConfig.mainColor = "#fdb927";
        denConfig.mainMatchColor = "#4d90cd";
        denConfig.secundaryColor = "#4d90cd";
        denConfig.secundaryMatchColor = "#fdb827";
        denConfig.mainConstractColor = "#2f2f2f";
        denConfig.secundaryConstractColor = "#2f2f2f";
        denConfig.acronymTeam = "DEN";
        denConfig.firstNameTeam = "DENVER";
        denConfig.lastNameTeam = "NUGGETS";
        denConfig.courtColor = "#093161";
        denConfig.paintAreaColor = "#4d90cd";
        denConfig.overPaintAreaColor = null;
        denConfig.paintLinesColor = "#ffffff";
        denConfig.threePointsLineColor = "#ffffff";
        denConfig.courtMiddleLineColor = "#ffffff";
        denConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(21, denConfig);

        TeamConfiguration minConfig = new TeamConfiguration();
        minConfig.mainColor = "#c4ced4";
        minConfig.mainMatchColor = "#005083";
        minConfig.secundaryColor = "#005083";
        minConfig.secundaryMatchColor = "#00a94f";
        minConfig.mainConstractColor = "#2f2f2f";
        minConfig.secundaryConstractColor = "#ffffff";
        minConfig.acronymTeam = "MIN";
        minConfig.firstNameTeam = "MINNESOTA";
        minConfig.lastNameTeam = "WOLVES";
        minConfig.courtColor = "#005083";
        minConfig.paintAreaColor = "#071922";
        minConfig.overPaintAreaColor = "#005083";
        minConfig.paintLinesColor = "#ffffff";
        minConfig.threePointsLineColor = "#005083";
        minConfig.courtMiddleLineColor = "#ffffff";
        minConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(22, minConfig);

        TeamConfiguration porConfig = new TeamConfiguration();
        porConfig.mainColor = "#e51937";
        porConfig.mainMatchColor = "#e51937";
        porConfig.secundaryColor = "#251a06";
        porConfig.secundaryMatchColor = "#252525";
        porConfig.mainConstractColor = "#ebebeb";
        porConfig.secundaryConstractColor = "#2f2f2f";
        porConfig.acronymTeam = "POR";
        porConfig.firstNameTeam = "PORTLAND";
        porConfig.lastNameTeam = "TRAIL BLAZERS";
        porConfig.courtColor = "#272007";
        porConfig.paintAreaColor = "#e51937";
        porConfig.overPaintAreaColor = null;
        porConfig.paintLinesColor = "#ffffff";
        porConfig.threePointsLineColor = "#e51937";
        porConfig.courtMiddleLineColor = "#e51937";
        porConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(23, porConfig);

        TeamConfiguration okcConfig = new TeamConfiguration();
        okcConfig.mainColor = "#007dc3";
        okcConfig.mainMatchColor = "#007dc3";
        okcConfig.secundaryColor = "#002d62";
        okcConfig.secundaryMatchColor = "#fdb827";
        okcConfig.mainConstractColor = "#ebebeb";
        okcConfig.secundaryConstractColor = "#2f2f2f";
        okcConfig.acronymTeam = "OKC";
        okcConfig.firstNameTeam = "OKLAHOMA CITY";
        okcConfig.lastNameTeam = "THUNDER";
        okcConfig.courtColor = "#007dc3";
        okcConfig.paintAreaColor = "#ecb841";
        okcConfig.overPaintAreaColor = "#007dc3";
        okcConfig.paintLinesColor = "#002d62";
        okcConfig.threePointsLineColor = "#002d62";
        okcConfig.courtMiddleLineColor = "#ffffff";
        okcConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(24, okcConfig);

        TeamConfiguration utaConfig = new TeamConfiguration();
        utaConfig.mainColor = "#2b5134";
        utaConfig.mainMatchColor = "#0f652f";
        utaConfig.secundaryColor = "#0d2240";
        utaConfig.secundaryMatchColor = "#F9A01B";
        utaConfig.mainConstractColor = "#ebebeb";
        utaConfig.secundaryConstractColor = "#2f2f2f";
        utaConfig.acronymTeam = "UTA";
        utaConfig.firstNameTeam = "UTAH";
        utaConfig.lastNameTeam = "JAZZ";
        utaConfig.courtColor = "#002b5c";
        utaConfig.paintAreaColor = "#00471b";
        utaConfig.overPaintAreaColor = null;
        utaConfig.paintLinesColor = "#ffffff";
        utaConfig.threePointsLineColor = "#00471b";
        utaConfig.courtMiddleLineColor = "#ffffff";
        utaConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(25, utaConfig);

        TeamConfiguration gswConfig = new TeamConfiguration();
        gswConfig.mainColor = "#fdb827";
        gswConfig.mainMatchColor = "#006bb6";
        gswConfig.secundaryColor = "#006bb6";
        gswConfig.secundaryMatchColor = "#fdb827";
        gswConfig.mainConstractColor = "#2f2f2f";
        gswConfig.secundaryConstractColor = "#ffffff";
        gswConfig.acronymTeam = "GSW";
        gswConfig.firstNameTeam = "GOLDEN STATE";
        gswConfig.lastNameTeam = "WARRIORS";
        gswConfig.courtColor = "#fdb827";
        gswConfig.paintAreaColor = "#fdb827";
        gswConfig.overPaintAreaColor = null;
        gswConfig.paintLinesColor = "#006bb6";
        gswConfig.threePointsLineColor = "#006bb6";
        gswConfig.courtMiddleLineColor = "#006bb6";
        gswConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(26, gswConfig);

        TeamConfiguration lacConfig = new TeamConfiguration();
        lacConfig.mainColor = "#006bb7";
        lacConfig.mainMatchColor = "#006bb6";
        lacConfig.secundaryColor = "#ed174b";
        lacConfig.secundaryMatchColor = "#ed174b";
        lacConfig.mainConstractColor = "#ebebeb";
        lacConfig.secundaryConstractColor = "#ffffff";
        lacConfig.acronymTeam = "LAC";
        lacConfig.firstNameTeam = "LOS ANGELES";
        lacConfig.lastNameTeam = "CLIPPERS";
        lacConfig.courtColor = "#131f26";
        lacConfig.paintAreaColor = "#ed174b";
        lacConfig.overPaintAreaColor = null;
        lacConfig.paintLinesColor = "#ffffff";
        lacConfig.threePointsLineColor = "#006bb7";
        lacConfig.courtMiddleLineColor = "#ffffff";
        lacConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(27, lacConfig);

        TeamConfiguration lalConfig = new TeamConfiguration();
        lalConfig.mainColor = "#fdb827";
        lalConfig.mainMatchColor = "#4e3fa1";
        lalConfig.secundaryColor = "#552583";
        lalConfig.secundaryMatchColor = "#fdb827";
        lalConfig.mainConstractColor = "#2f2f2f";
        lalConfig.secundaryConstractColor = "#ffffff";
        lalConfig.acronymTeam = "LAL";
        lalConfig.firstNameTeam = "LOS ANGELES";
        lalConfig.lastNameTeam = "LAKERS";
        lalConfig.courtColor = "#fdb827";
        lalConfig.paintAreaColor = "#552583";
        lalConfig.overPaintAreaColor = null;
        lalConfig.paintLinesColor = "#ffffff";
        lalConfig.threePointsLineColor = "#552583";
        lalConfig.courtMiddleLineColor = "#552583";
        lalConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(28, lalConfig);

        TeamConfiguration phxConfig = new TeamConfiguration();
        phxConfig.mainColor = "#e76120";
        phxConfig.mainMatchColor = "#e76120";
        phxConfig.secundaryColor = "#071922";
        phxConfig.secundaryMatchColor = "#252525";
        phxConfig.mainConstractColor = "#ebebeb";
        phxConfig.secundaryConstractColor = "#ffffff";
        phxConfig.acronymTeam = "PHX";
        phxConfig.firstNameTeam = "PHOENIX";
        phxConfig.lastNameTeam = "SUNS";
        phxConfig.courtColor = "#131f26";
        phxConfig.paintAreaColor = "#e76120";
        phxConfig.overPaintAreaColor = null;
        phxConfig.paintLinesColor = "#131f26";
        phxConfig.threePointsLineColor = "#131f26";
        phxConfig.courtMiddleLineColor = "#ffffff";
        phxConfig.fieldSelectedColor = "#ff00ff";

        teamConfigurationCollection.Add(29, phxConfig);

        TeamConfiguration sacConfig = new TeamConfiguration();
        sacConfig.mainColor = "#5c2d83";
        sacConfig.mainMatchColor = "#5c2d83";
        sacConfig.secundaryColor = "#231f20";
        sacConfig.secundaryMatchColor = "#252525";
        sacConfig.mainConstractColor = "#ebebeb";
        sacConfig.secundaryConstractColor = "#2f2f2f";
        sacConfig.acronymTeam = "SAC";
        sacConfig.firstNameTeam = "SACRAMENTO";
        sacConfig.lastNameTeam = "KINGS";
        sacConfig.courtColor = "#5c2d83";
        sacConfig.paintAreaColor = "#5c2d83";
        sacConfig.overPaintAreaColor = null;
        sacConfig.paintLinesColor = "#ffffff";
        sacConfig.threePointsLineColor = "#5c2d83";
        sacConfig.courtMiddleLineColor = "#ffffff";
        sacConfig.fieldSelectedColor = "#ff00ff";

        // Last Add. After it the table holds thirty entries, and this class never changes it
        // again.
        teamConfigurationCollection.Add(30, sacConfig);
    }

    /// <summary>
    /// Builds a fresh court-only record on each call and does not touch the team table. Names, team
    /// colors and fieldSelectedColor stay null, so only the six court fields carry values.
    /// </summary>
    public static TeamConfiguration GetPlayoffCourtColors()
    {
        // Object initializer on a new default struct. Fields not listed keep null, and
        // overPaintAreaColor is set to null explicitly, so no over-paint area is defined.
        return new TeamConfiguration
        {
            courtColor = "#032f60",
            paintAreaColor = "#0f6cb3",
            overPaintAreaColor = null,
            paintLinesColor = "#ffffff",
            threePointsLineColor = "#ea1e4f",
            courtMiddleLineColor = "#ffffff"
        };
    }

    /// <summary>
    /// Same shape as the playoff record, but with its own palette. courtColor and paintAreaColor
    /// share one string, and the three line colors share another.
    /// </summary>
    public static TeamConfiguration GetFinalPlayoffCourtColors()
    {
        // Built new on each call, so callers cannot affect one another by editing the returned
        // copy.
        return new TeamConfiguration
        {
            courtColor = "#ffb400",
            paintAreaColor = "#ffb400",
            overPaintAreaColor = null,
            paintLinesColor = "#071922",
            threePointsLineColor = "#071922",
            courtMiddleLineColor = "#071922"
        };
    }

    /// <summary>
    /// Starts from a base court shared by all special rules, then overrides fields per rule.
    /// SpecialRule is declared outside this class. Any value without a case below leaves the base
    /// unchanged, with paintAreaColor still null.
    /// </summary>
    public static TeamConfiguration GetSpecialMatchCourtColors(SpecialRule rules)
    {
        // paintAreaColor is not part of the base, so it stays null unless a case assigns it.
        TeamConfiguration configuration = new TeamConfiguration
        {
            courtColor = "#27282c",
            overPaintAreaColor = null,
            paintLinesColor = "#ffffff",
            threePointsLineColor = "#ffffff",
            courtMiddleLineColor = "#ffffff"
        };
        // Each case writes only the fields it needs. Example: with BONUS_MATCH, paintAreaColor and
        // threePointsLineColor receive the same string as courtColor, and overPaintAreaColor
        // becomes non-null.
        switch (rules)
        {
            // FAST_MATCH sets only the paint area. overPaintAreaColor remains null from the base.
            case SpecialRule.FAST_MATCH:
                configuration.paintAreaColor = "#a30d34";
                break;
            // BLOCK_MATCH gives both the paint area and the over-paint area their own strings. The
            // three line colors keep the base value.
            case SpecialRule.BLOCK_MATCH:
                configuration.paintAreaColor = "#00327b";
                configuration.overPaintAreaColor = "#30a7eb";
                break;
            // BONUS_MATCH is the only case that overrides a line color. Its paint area and
            // three-point line take the base court string.
            case SpecialRule.BONUS_MATCH:
                configuration.paintAreaColor = "#27282c";
                configuration.overPaintAreaColor = "#ffbc01";
                configuration.threePointsLineColor = "#27282c";
                break;
        }
        // Returned by value, so every call yields an independent record.
        return configuration;
    }


    /*
     * ColorPrincipalTeam 
     */
    public static Color GetColorPrincipalTeam(int idEquipo, bool inMatch = false)
    {
        // inMatch picks mainMatchColor instead of mainColor. The two strings differ for some IDs,
        // such as 2 and 7, and are equal for others, such as 1, so the flag only matters for some
        // teams.
        if (inMatch)
        {
            return GetColorPrincipalTeamMatch(idEquipo);
        }
        else
        {
            return GetColorPrincipalTeamGeneral(idEquipo);
        }
    }

    /// <summary>
    /// Converts an HTML-style color string with Unity's ColorUtility. The bool that
    /// TryParseHtmlString returns is discarded, so on a null or malformed string this still returns
    /// whatever the out parameter was set to. Callers cannot tell a failed parse from a real color.
    /// </summary>
    public static Color GetColor(string hexadecimalColor)
    {
        Color color;
        ColorUtility.TryParseHtmlString(hexadecimalColor, out color);
        return color;
    }

    /// <summary>
    /// General main color. An unknown ID sends a null string to GetColor.
    /// </summary>
    static Color GetColorPrincipalTeamGeneral(int idEquipo)
    {
        return GetColor(GetTeamConfiguration(idEquipo).mainColor);
    }

    /// <summary>
    /// Reached when GetColorPrincipalTeam runs with inMatch true, which includes the away-team path
    /// of GetColorVisitanteEnfrentamiento.
    /// </summary>
    static Color GetColorPrincipalTeamMatch(int idEquipo)
    {
        return GetColor(GetTeamConfiguration(idEquipo).mainMatchColor);
    }

    /*
     * Color Secundario del Equipo
     */
    public static Color GetColorSecundarioTeam(int id, bool inMatch = false)
    {
        // Same switch as the main-color getter: secundaryMatchColor when inMatch is true,
        // secundaryColor otherwise.
        if (inMatch)
        {
            return GetColorSecundarioTeamInMatch(id);
        }
        else
        {
            return GetColorSecundarioTeamGeneral(id);
        }
    }

    /// <summary>
    /// General secondary color. An unknown ID yields a null string and the GetColor behavior
    /// described above.
    /// </summary>
    static Color GetColorSecundarioTeamGeneral(int id)
    {
        return GetColor(GetTeamConfiguration(id).secundaryColor);
    }

    /// <summary>
    /// GetColorVisitanteEnfrentamiento reaches this through GetColorSecundarioTeam with inMatch
    /// true when the team pair is listed.
    /// </summary>
    static Color GetColorSecundarioTeamInMatch(int idEquipo)
    {
        return GetColor(GetTeamConfiguration(idEquipo).secundaryMatchColor);
    }

    /*
     * Color de Constraste
     */
    public static Color getColorContrastePrincipalTeam(int id)
    {
        // Each call performs its own table lookup. No in-match variant exists for contrast colors.
        return GetColor(GetTeamConfiguration(id).mainConstractColor);
    }

    public static Color getColorContrasteSecundarioTeam(int id)
    {
        // Counterpart of the getter above for the secondary contrast string. An unknown ID gives a
        // null string.
        return GetColor(GetTeamConfiguration(id).secundaryConstractColor);
    }

    /*
     * ColorText Team Visitante en los enfrentamientos
     */
    static KeyValuePair<int, int>[] teamMatching = new KeyValuePair<int, int>[]
    {
        new KeyValuePair<int, int>(1, 10),
        new KeyValuePair<int, int>(1, 25),
        new KeyValuePair<int, int>(2, 10),
        new KeyValuePair<int, int>(2, 20),
        new KeyValuePair<int, int>(3, 11),
        new KeyValuePair<int, int>(3, 29),
        new KeyValuePair<int, int>(4, 8),
        new KeyValuePair<int, int>(4, 9),
        new KeyValuePair<int, int>(4, 14),
        new KeyValuePair<int, int>(4, 16),
        new KeyValuePair<int, int>(4, 18),
        new KeyValuePair<int, int>(4, 21),
        new KeyValuePair<int, int>(4, 22),
        new KeyValuePair<int, int>(4, 24),
        new KeyValuePair<int, int>(4, 25),
        new KeyValuePair<int, int>(4, 26),
        new KeyValuePair<int, int>(4, 27),
        new KeyValuePair<int, int>(4, 28),
        new KeyValuePair<int, int>(4, 30),
        new KeyValuePair<int, int>(5, 6),
        new KeyValuePair<int, int>(5, 7),
        new KeyValuePair<int, int>(5, 11),
        new KeyValuePair<int, int>(5, 12),
        new KeyValuePair<int, int>(5, 13),
        new KeyValuePair<int, int>(5, 15),
        new KeyValuePair<int, int>(5, 17),
        new KeyValuePair<int, int>(5, 19),
        new KeyValuePair<int, int>(5, 23),
        new KeyValuePair<int, int>(5, 28),
        new KeyValuePair<int, int>(5, 30),
        new KeyValuePair<int, int>(6, 7),
        new KeyValuePair<int, int>(6, 11),
        new KeyValuePair<int, int>(6, 12),
        new KeyValuePair<int, int>(6, 13),
        new KeyValuePair<int, int>(6, 15),
        new KeyValuePair<int, int>(6, 17),
        new KeyValuePair<int, int>(6, 19),
        new KeyValuePair<int, int>(6, 23),
        new KeyValuePair<int, int>(6, 28),
        new KeyValuePair<int, int>(6, 30),
        new KeyValuePair<int, int>(7, 11),
        new KeyValuePair<int, int>(7, 12),
        new KeyValuePair<int, int>(7, 13),
        new KeyValuePair<int, int>(7, 15),
        new KeyValuePair<int, int>(7, 17),
        new KeyValuePair<int, int>(7, 19),
        new KeyValuePair<int, int>(7, 23),
        new KeyValuePair<int, int>(7, 28),
        new KeyValuePair<int, int>(7, 30),
        new KeyValuePair<int, int>(8, 9),
        new KeyValuePair<int, int>(8, 12),
        new KeyValuePair<int, int>(8, 14),
        new KeyValuePair<int, int>(8, 16),
        new KeyValuePair<int, int>(8, 18),
        new KeyValuePair<int, int>(8, 21),
        new KeyValuePair<int, int>(8, 22),
        new KeyValuePair<int, int>(8, 24),
        new KeyValuePair<int, int>(8, 25),
        new KeyValuePair<int, int>(8, 26),
        new KeyValuePair<int, int>(8, 27),
        new KeyValuePair<int, int>(8, 28),
        new KeyValuePair<int, int>(8, 30),
        new KeyValuePair<int, int>(9, 10),
        new KeyValuePair<int, int>(9, 12),
        new KeyValuePair<int, int>(9, 13),
        new KeyValuePair<int, int>(9, 14),
        new KeyValuePair<int, int>(9, 16),
        new KeyValuePair<int, int>(9, 18),
        new KeyValuePair<int, int>(9, 21),
        new KeyValuePair<int, int>(9, 22),
        new KeyValuePair<int, int>(9, 24),
        new KeyValuePair<int, int>(9, 25),
        new KeyValuePair<int, int>(9, 26),
        new KeyValuePair<int, int>(9, 27),
        new KeyValuePair<int, int>(9, 28),
        new KeyValuePair<int, int>(9, 30),
        new KeyValuePair<int, int>(10, 20),
        new KeyValuePair<int, int>(10, 25),
        new KeyValuePair<int, int>(11, 13),
        new KeyValuePair<int, int>(11, 15),
        new KeyValuePair<int, int>(11, 17),
        new KeyValuePair<int, int>(11, 19),
        new KeyValuePair<int, int>(11, 23),
        new KeyValuePair<int, int>(11, 29),
        new KeyValuePair<int, int>(12, 13),
        new KeyValuePair<int, int>(12, 22),
        new KeyValuePair<int, int>(12, 28),
        new KeyValuePair<int, int>(12, 30),
        new KeyValuePair<int, int>(13, 15),
        new KeyValuePair<int, int>(13, 17),
        new KeyValuePair<int, int>(13, 19),
        new KeyValuePair<int, int>(13, 22),
        new KeyValuePair<int, int>(13, 23),
        new KeyValuePair<int, int>(13, 28),
        new KeyValuePair<int, int>(13, 30),
        new KeyValuePair<int, int>(14, 16),
        new KeyValuePair<int, int>(14, 18),
        new KeyValuePair<int, int>(14, 21),
        new KeyValuePair<int, int>(14, 22),
        new KeyValuePair<int, int>(14, 24),
        new KeyValuePair<int, int>(14, 26),
        new KeyValuePair<int, int>(14, 27),
        new KeyValuePair<int, int>(14, 28),
        new KeyValuePair<int, int>(14, 30),
        new KeyValuePair<int, int>(15, 17),
        new KeyValuePair<int, int>(15, 19),
        new KeyValuePair<int, int>(15, 23),
        new KeyValuePair<int, int>(16, 18),
        new KeyValuePair<int, int>(16, 21),
        new KeyValuePair<int, int>(16, 22),
        new KeyValuePair<int, int>(16, 24),
        new KeyValuePair<int, int>(16, 26),
        new KeyValuePair<int, int>(16, 27),
        new KeyValuePair<int, int>(16, 28),
        new KeyValuePair<int, int>(16, 30),
        new KeyValuePair<int, int>(17, 19),
        new KeyValuePair<int, int>(17, 23),
        new KeyValuePair<int, int>(17, 28),
        new KeyValuePair<int, int>(18, 21),
        new KeyValuePair<int, int>(18, 22),
        new KeyValuePair<int, int>(18, 24),
        new KeyValuePair<int, int>(18, 26),
        new KeyValuePair<int, int>(18, 27),
        new KeyValuePair<int, int>(18, 28),
        new KeyValuePair<int, int>(19, 23),
        new KeyValuePair<int, int>(19, 28),
        new KeyValuePair<int, int>(21, 22),
        new KeyValuePair<int, int>(21, 24),
        new KeyValuePair<int, int>(21, 26),
        new KeyValuePair<int, int>(21, 27),
        new KeyValuePair<int, int>(21, 28),
        new KeyValuePair<int, int>(22, 24),
        new KeyValuePair<int, int>(22, 26),
        new KeyValuePair<int, int>(22, 27),
        new KeyValuePair<int, int>(22, 28),
        new KeyValuePair<int, int>(22, 30),
        new KeyValuePair<int, int>(24, 26),
        new KeyValuePair<int, int>(24, 27),
        new KeyValuePair<int, int>(24, 28),
        new KeyValuePair<int, int>(25, 28),
        new KeyValuePair<int, int>(26, 27),
        new KeyValuePair<int, int>(26, 27),
        new KeyValuePair<int, int>(27, 28),
        new KeyValuePair<int, int>(28, 30)
    };

    /// <summary>
    /// Decides whether the away team shows its secondary match color. teamMatching, the static pair
    /// list above, holds unordered ID pairs, and a match in either order counts, so one entry
    /// covers both home and away roles. Example: home 10, away 1 finds (1, 10) with the roles
    /// swapped and returns true.
    /// </summary>
    static bool UseAwaySecondaryColor(int homeTeamID, int awayTeamID)
    {
        // Equal IDs return before the scan, so the list needs no self-pairs.
        if (homeTeamID == awayTeamID)
        {
            // se sao o mesmo time, usa a cor secundaria para verificar o contraste
            return true;
        }

        // Array.Exists scans the whole list on every call. A pair that is absent, including any
        // pair with an unknown ID, gives false. Example: home 1, away 2 has no entry in either
        // order, so the away team keeps its main match color.
        return Array.Exists(teamMatching, x => (x.Key == homeTeamID && x.Value == awayTeamID) || (x.Key == awayTeamID && x.Value == homeTeamID));
    }

    /// <summary>
    /// Both possible results are in-match colors of the away team. The home team's colors are never
    /// read; its ID is used only for the pair check.
    /// </summary>
    public static Color GetColorVisitanteEnfrentamiento(int homeTeamID, int awayTeamID)
    {
        // Example: home 4, away 8 is listed, so the result is ID 8's secundaryMatchColor. Home 4,
        // away 5 is not listed, so the fallthrough returns ID 5's mainMatchColor.
        if (UseAwaySecondaryColor(homeTeamID, awayTeamID))
        {
            return GetColorSecundarioTeam(awayTeamID, true);
        }
        // Passes inMatch true, so mainMatchColor is used rather than mainColor.
        return GetColorPrincipalTeam(awayTeamID, true);
    }

    /*
     * Nombre de Equipo
     */
    public static string getTeamAcronymById(int idEquipo)
    {
        // Null for any ID without an entry.
        return GetTeamConfiguration(idEquipo).acronymTeam;
    }

    public static string getTeamFirstName(int idEquipo)
    {
        // Returned as stored, in upper case, and null for unknown IDs.
        return GetTeamConfiguration(idEquipo).firstNameTeam;
    }

    public static string getTeamLastName(int idEquipo)
    {
        // Returned as stored. It can contain a space inside the name, as ID 23's does.
        return GetTeamConfiguration(idEquipo).lastNameTeam;
    }

    public static string getTeamFullName(int idEquipo)
    {
        // Looks up the record twice, once per name part. Example: for an unknown ID both parts are
        // null, and C# string concatenation treats null as empty, so the result is a single space
        // rather than an exception.
        return getTeamFirstName(idEquipo) + " " + getTeamLastName(idEquipo);
    }

    /*
     * Utils 
     */
    public static int GetRandomTeamID()
    {
        // Unity's integer Random.Range excludes its upper bound, so the result falls in 1 to 30,
        // exactly the keys in the table.
        return UnityEngine.Random.Range(1, 31);
    }

    /*
     * Colores de la cancha
     */
    public static Color GetColorFieldSelected(int idTeam)
    {
        // Returns mainColor's in-match counterpart, mainMatchColor, the same string
        // GetColorPrincipalTeam(idTeam, true) uses. The MELTANIAUtil prefix is equivalent to the
        // unqualified calls elsewhere in this class.
        return GetColor(MELTANIAUtil.GetTeamConfiguration(idTeam).mainMatchColor);
    }
}
