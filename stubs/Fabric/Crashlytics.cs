// Stand-in for Fabric's Crashlytics crash reporting: keeps each custom exception report in memory and logs it.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric.Crashlytics {

	public static class Crashlytics {
		public class Report {
			public string Name;
			public string Reason;
			public string StackTrace;
		}

		// Stand-in only: every report recorded in this process, oldest first.
		public static List<Report> Reports = new List<Report>();

		public static void RecordCustomException (string name, string reason, string stackTrace) {
			Reports.Add(new Report { Name = name, Reason = reason, StackTrace = stackTrace });
			Debug.Log("Crashlytics custom exception: " + name + ": " + reason + "\n" + stackTrace);
		}
	}
}
