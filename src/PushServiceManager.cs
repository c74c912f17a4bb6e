/*
 * Handles remote push registration and schedules local reminder notifications through the native
 * plugin. InitPushes reads server config into one master flag and fifteen per-reminder flags, then
 * clears old notifications and registers for remote pushes. The plugin's static events, subscribed
 * while enabled, deliver the device token, which is stored once, and incoming pushes, which are
 * routed to FriendRequestManager by their "type" field. LocalPushesSchedeule cancels every pending
 * local notification and rebuilds them from the current Unix time and the user's registration and
 * season timestamps. InitPushes must run first, or nothing is scheduled because every flag starts
 * false.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;

public class PushServiceManager : MonoBehaviour
{
    //Singleton
    public static PushServiceManager instance;

    // Device token
    private bool tokenRegistered = false;

    /// <summary>
    /// Master switch for local reminders. Each numbered flag gates the matching reminder in
    /// LocalPushesSchedeule.
    /// </summary>
    private bool localPushes_general = false;
    private bool localPushes_1 = false;
    private bool localPushes_2 = false;
    private bool localPushes_3 = false;
    private bool localPushes_4 = false;
    private bool localPushes_5 = false;
    private bool localPushes_6 = false;
    private bool localPushes_7 = false;
    private bool localPushes_8 = false;
    private bool localPushes_9 = false;
    private bool localPushes_10 = false;
    private bool localPushes_11 = false;
    private bool localPushes_12 = false;
    private bool localPushes_13 = false;
    private bool localPushes_14 = false;
    private bool localPushes_15 = false;

    void Awake()
    {
        // Check
        if (instance != null)
        {
            // The first manager stays the singleton and the newer one is deleted.
            Debug.LogError("PushServiceManager is \"Don't destroy\" !! Any instance outside from Loading scene must be deleted");
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void InitPushes(JSONNode data)
    {

        // A master value of zero, negative or missing returns before remote registration, so no
        // device token is ever requested.
        if (data["config_localPushes_general"].AsInt <= 0)
        {
            return;
        }

        localPushes_general = true;

        // A missing or non-numeric value leaves that flag off. Flags are only ever set true here,
        // never reset.
        if (data["config_localPushes_1"].AsInt > 0) localPushes_1 = true;
        if (data["config_localPushes_2"].AsInt > 0) localPushes_2 = true;
        if (data["config_localPushes_3"].AsInt > 0) localPushes_3 = true;
        if (data["config_localPushes_4"].AsInt > 0) localPushes_4 = true;
        if (data["config_localPushes_5"].AsInt > 0) localPushes_5 = true;
        if (data["config_localPushes_6"].AsInt > 0) localPushes_6 = true;
        if (data["config_localPushes_7"].AsInt > 0) localPushes_7 = true;
        if (data["config_localPushes_8"].AsInt > 0) localPushes_8 = true;
        if (data["config_localPushes_9"].AsInt > 0) localPushes_9 = true;
        if (data["config_localPushes_10"].AsInt > 0) localPushes_10 = true;
        if (data["config_localPushes_11"].AsInt > 0) localPushes_11 = true;
        if (data["config_localPushes_12"].AsInt > 0) localPushes_12 = true;
        if (data["config_localPushes_13"].AsInt > 0) localPushes_13 = true;
        if (data["config_localPushes_14"].AsInt > 0) localPushes_14 = true;
        if (data["config_localPushes_15"].AsInt > 0) localPushes_15 = true;


        // Clear any other old schedued notifications
        NPBinding.NotificationService.ClearNotifications();

        // Register for services
        NPBinding.NotificationService.RegisterNotificationTypes(NotificationType.Badge | NotificationType.Sound | NotificationType.Alert);
        // The token arrives later through DidFinishRegisterForRemoteNotificationEvent, which
        // OnEnable subscribes.
        NPBinding.NotificationService.RegisterForRemoteNotifications();
    }

    /// <summary>
    /// The events are static, so subscription follows enable and disable to avoid callbacks on a
    /// disabled or destroyed instance.
    /// </summary>
    void OnEnable()
    {
        // Register for device token and remote notifications
        NotificationService.DidFinishRegisterForRemoteNotificationEvent += DidFinishRegisterForRemoteNotificationEvent;
        NotificationService.DidReceiveRemoteNotificationEvent += DidReceiveRemoteNotificationEvent;
    }

    void OnDisable()
    {
        // Unregister from events
        NotificationService.DidFinishRegisterForRemoteNotificationEvent -= DidFinishRegisterForRemoteNotificationEvent;
        NotificationService.DidReceiveRemoteNotificationEvent -= DidReceiveRemoteNotificationEvent;
    }

    private void DidFinishRegisterForRemoteNotificationEvent(string _deviceToken, string _error)
    {
        // Only the first non-empty token is stored. Later callbacks are dropped, even if they
        // carry a different token.
        if (tokenRegistered || string.IsNullOrEmpty(_deviceToken))
        {
            return;
        }
        tokenRegistered = true;

        // Store token in DB and User
        Services.instance.StoreDeviceToken(_deviceToken);
        User.instance.deviceToken = _deviceToken;
    }
    
    private void DidReceiveRemoteNotificationEvent(CrossPlatformNotification _notification)
    {
        if (_notification.UserInfo == null || _notification.UserInfo["type"] == null)
        {
            return;
        }
        // A push arriving while no FriendRequestManager exists is dropped.
        FriendRequestManager frm = FriendRequestManager.GetInstance();

        if (frm == null)
        {
            return;
        }

        // Type "1" is a match request and needs an "idFB" entry. Type "2" cancels a request. Any
        // other type is ignored.
        if (_notification.UserInfo["type"].ToString() == "1")
        {
            frm.ReceiveMatchRequest(_notification.UserInfo["idFB"].ToString());
        }

        if (_notification.UserInfo["type"].ToString() == "2")
        {
            frm.CancelRequest();
        }
    }

    public void LocalPushesSchedeule()
    {
        // This cancels before the master check, so with reminders disabled the call still clears
        // everything already scheduled.
        NPBinding.NotificationService.CancelAllLocalNotification();

        if (!localPushes_general)
        {
            return;
        }

        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        // Current time in whole Unix seconds. The user's registerDate and season timestamps are
        // subtracted from it, so they are on the same scale.
        int time = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;

        double DAY = 60.0 * 60.0 * 24.0;
        double HOUR = 60.0 * 60.0;

        double SINCE_REGISTER = time - User.instance.registerDate;

        // Gates reminders 6 and 9 through 14 to users registered at least three days ago.
        bool MORE_THAN_THREEDAYS = SINCE_REGISTER >= DAY * 3;

        double SINCE_SEASON_START = time - User.instance.season_start;
        double UNTIL_SEASON_END = User.instance.season_end - time;
        double UNTIL_SEASON_NEXT = User.instance.season_next - time;

        if (localPushes_1 && SINCE_REGISTER <= DAY)
        {
            string content = string.Empty; 

            if(User.instance.FreeTournament)
            {
                content = I18NDictionary.Get("local_push_1_cont", false);
            } 
            else
            {
                content = I18NDictionary.Get("local_push_1_cont_alt", false);
            }

            // This fires exactly one day after registration. Example: registered 10 hours ago,
            // SINCE_REGISTER = 36000, delay = 86400 - 36000 = 50400 s, 14 hours from now.
            CrossPlatformNotification notification = LocalPush((long)(DAY - SINCE_REGISTER), eNotificationRepeatInterval.NONE, "MELTANIA Flip", content);
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }

        // Reminders 2 and 3 count from this call, not from registration, so each reschedule pushes
        // them further out.
        if (localPushes_2)
        {
            // Local push after 2 days
            CrossPlatformNotification notification = LocalPush((long)(2.0 * DAY), eNotificationRepeatInterval.NONE, "MELTANIA Flip", I18NDictionary.Get("local_push_2_cont", false));
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }
            
        if(localPushes_3)
        {
            // Local push after 4 days
            CrossPlatformNotification notification = LocalPush((long)(4.0 * DAY), eNotificationRepeatInterval.NONE, "MELTANIA Flip", I18NDictionary.Get("local_push_3_cont", false));
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }

        if (localPushes_4 && UNTIL_SEASON_NEXT >= 0)
        {
            // Fires 3 days 21 hours after the next season starts. Example: next season in 2 days
            // gives a delay of 5 days 21 hours.
            CrossPlatformNotification notification = LocalPush((long)(UNTIL_SEASON_NEXT + (3.0 * DAY) + (21.0 * HOUR)), eNotificationRepeatInterval.NONE, "MELTANIA Flip", I18NDictionary.Get("local_push_4_cont", false));
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }

        if (localPushes_5 && SINCE_SEASON_START < 5.0 * DAY)
        {
            // The delay is 5 days minus 3 hours minus the time since season start, so this fires 3
            // hours before day 5 of the season. Example: season began 2 days ago, so it fires in 2
            // days 21 hours. Reminders 6 to 9 use the same form at days 7, 10, 12 and 15.
            CrossPlatformNotification notification = LocalPush((long)(User.instance.season_start + ((5.0 * DAY) - (3.0 * HOUR)) - time), eNotificationRepeatInterval.NONE, "MELTANIA Flip", I18NDictionary.Get("local_push_5_cont", false));
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }

        if (localPushes_6 && MORE_THAN_THREEDAYS && SINCE_SEASON_START < 7.0 * DAY)
        {
            CrossPlatformNotification notification = LocalPush((long)(User.instance.season_start + (7.0 * DAY - 3.0 * HOUR) - time), eNotificationRepeatInterval.NONE, "MELTANIA Flip", I18NDictionary.Get("local_push_6_cont", false));
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }

        if (localPushes_7 && SINCE_SEASON_START < 10.0 * DAY)
        {
            CrossPlatformNotification notification = LocalPush((long)(User.instance.season_start + (10.0 * DAY - 3.0 * HOUR) - time), eNotificationRepeatInterval.NONE, "MELTANIA Flip", I18NDictionary.Get("local_push_7_cont", false));
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }

        if (localPushes_8 && SINCE_SEASON_START < 12.0 * DAY)
        {
            CrossPlatformNotification notification = LocalPush((long)(User.instance.season_start + (12.0 * DAY - 3.0 * HOUR) - time), eNotificationRepeatInterval.NONE, "MELTANIA Flip", I18NDictionary.Get("local_push_8_cont", false));
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }

        // Unlike 5 to 8, this check uses <=, so a season exactly 15 days old still qualifies.
        if (localPushes_9 && MORE_THAN_THREEDAYS && SINCE_SEASON_START <= 15.0 * DAY)
        {
            CrossPlatformNotification notification = LocalPush((long)(User.instance.season_start + (15.0 * DAY - 3.0 * HOUR) - time), eNotificationRepeatInterval.NONE, "MELTANIA Flip", I18NDictionary.Get("local_push_9_cont", false));
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }

        if (localPushes_10 && MORE_THAN_THREEDAYS && UNTIL_SEASON_END >= 10.0 * DAY)
        {
            // The delay is 3 hours before the point 10 days ahead of season end. Example: the
            // season ends in 12 days, so 2 days minus 3 hours gives 1 day 21 hours. Reminders 11
            // to 13 do the same at 7, 3 and 1 days.
            CrossPlatformNotification notification = LocalPush((long)(UNTIL_SEASON_END - (10.0 * DAY) - (3.0 * HOUR)), eNotificationRepeatInterval.NONE, "MELTANIA Flip", I18NDictionary.Get("local_push_10_cont", false));
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }

        if (localPushes_11 && MORE_THAN_THREEDAYS && UNTIL_SEASON_END >= 7.0 * DAY)
        {
            CrossPlatformNotification notification = LocalPush((long)(UNTIL_SEASON_END - (7.0 * DAY) - (3.0 * HOUR)), eNotificationRepeatInterval.NONE, "MELTANIA Flip", I18NDictionary.Get("local_push_11_cont", false));
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }

        if (localPushes_12 && MORE_THAN_THREEDAYS && UNTIL_SEASON_END >= 3.0 * DAY)
        {
            CrossPlatformNotification notification = LocalPush((long)(UNTIL_SEASON_END - (3.0 * DAY) - (3.0 * HOUR)), eNotificationRepeatInterval.NONE, "MELTANIA Flip", I18NDictionary.Get("local_push_12_cont", false));
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }

        if (localPushes_13 && MORE_THAN_THREEDAYS && UNTIL_SEASON_END >= 1.0 * DAY)
        {
            CrossPlatformNotification notification = LocalPush((long)(UNTIL_SEASON_END - (1.0 * DAY) - (3.0 * HOUR)), eNotificationRepeatInterval.NONE, "MELTANIA Flip", I18NDictionary.Get("local_push_13_cont", false));
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }

        if (localPushes_14 && MORE_THAN_THREEDAYS && UNTIL_SEASON_NEXT >= 0.0)
        {
            // Fires 21 hours after the next season starts. Reminder 15 does the same 4 days later,
            // without the three-day registration gate.
            CrossPlatformNotification notification = LocalPush((long)(UNTIL_SEASON_NEXT + (21.0 * HOUR)), eNotificationRepeatInterval.NONE, "MELTANIA Flip", I18NDictionary.Get("local_push_14_cont", false));
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }

        if (localPushes_15 && UNTIL_SEASON_NEXT >= 0.0)
        {
            CrossPlatformNotification notification = LocalPush((long)(UNTIL_SEASON_NEXT + (4.0 * DAY) + (21.0 * HOUR)), eNotificationRepeatInterval.NONE, "MELTANIA Flip", I18NDictionary.Get("local_push_15_cont", false));
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }
            
    }


    /// <summary>
    /// The delay is added to local DateTime.Now, and the callers' (long) casts drop any fractional
    /// seconds. The title reaches only the Android properties.
    /// </summary>
    public CrossPlatformNotification LocalPush(long _fireAfterSec, eNotificationRepeatInterval _repeatInterval, string titulo, string contenido)
    {
        // Custom info
        IDictionary userInfo = new Dictionary<string, string>();
        // Fixed tag attached to each reminder built here.
        userInfo["data"] = "MELTANIAFlip";

        // iOS  settings
        CrossPlatformNotification.iOSSpecificProperties _iOSProperties = new CrossPlatformNotification.iOSSpecificProperties
        {
            HasAction = true,
            AlertAction = "alert action"
        };

        // Android settings
        CrossPlatformNotification.AndroidSpecificProperties _androidProperties = new CrossPlatformNotification.AndroidSpecificProperties();
        _androidProperties.ContentTitle = titulo;
        _androidProperties.TickerText = "ticker ticks over here";
        _androidProperties.LargeIcon = "AppIcon512.png";


        CrossPlatformNotification notificationContent = new CrossPlatformNotification()
        {
            AlertBody = contenido,
            FireDate = System.DateTime.Now.AddSeconds(_fireAfterSec),
            RepeatInterval = _repeatInterval,
            UserInfo = userInfo,
            iOSProperties = _iOSProperties,
            AndroidProperties = _androidProperties
        };

        return notificationContent;


    }

}
