// Stand-in for VoxelBusters Native Plugins' notification service: remote registration, delivered remote notices and scheduled local notices kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins {

	[Flags]
	public enum NotificationType { None = 0, Badge = 1, Sound = 2, Alert = 4 }

	public enum eNotificationRepeatInterval { NONE }

	public class CrossPlatformNotification {
		public string AlertBody { get; set; }
		public DateTime FireDate { get; set; }
		public eNotificationRepeatInterval RepeatInterval { get; set; }
		public IDictionary UserInfo { get; set; }
		public iOSSpecificProperties iOSProperties { get; set; }
		public AndroidSpecificProperties AndroidProperties { get; set; }

		public class iOSSpecificProperties {
			public bool HasAction { get; set; }
			public string AlertAction { get; set; }
		}

		public class AndroidSpecificProperties {
			public string ContentTitle { get; set; }
			public string TickerText { get; set; }
			public string LargeIcon { get; set; }
		}
	}

	public static class NPBinding {
		public static NotificationService NotificationService { get; } = new NotificationService();
	}

	public class NotificationService {
		public delegate void RegisterForRemoteNotificationCompletion (string _deviceToken, string _error);
		public delegate void ReceivedNotificationResponse (CrossPlatformNotification _notification);

		public static event RegisterForRemoteNotificationCompletion DidFinishRegisterForRemoteNotificationEvent;
		public static event ReceivedNotificationResponse DidReceiveRemoteNotificationEvent;

		// Stand-in only: state a host or test can read.
		public NotificationType RegisteredTypes { get; private set; }
		public string DeviceToken { get; private set; }
		public List<CrossPlatformNotification> ScheduledNotifications { get; } = new List<CrossPlatformNotification>();
		public List<CrossPlatformNotification> DeliveredNotifications { get; } = new List<CrossPlatformNotification>();

		public void RegisterNotificationTypes (NotificationType types) {
			RegisteredTypes = types;
		}

		public void RegisterForRemoteNotifications () {
			// A random token is made once and reported at once through the event with no error,
			// whereas the plugin gets its token from the platform's push service.
			if (DeviceToken == null) DeviceToken = Guid.NewGuid().ToString("N");
			if (DidFinishRegisterForRemoteNotificationEvent != null) DidFinishRegisterForRemoteNotificationEvent(DeviceToken, null);
		}

		public void ClearNotifications () {
			DeliveredNotifications.Clear();
		}

		public void ScheduleLocalNotification (CrossPlatformNotification notification) {
			ScheduledNotifications.Add(notification);
		}

		public void CancelAllLocalNotification () {
			ScheduledNotifications.Clear();
		}

		// Stand-in only: a remote notice arriving on the device.
		public void DeliverRemoteNotification (CrossPlatformNotification notification) {
			DeliveredNotifications.Add(notification);
			if (DidReceiveRemoteNotificationEvent != null) DidReceiveRemoteNotificationEvent(notification);
		}
	}
}
