using System;

public static class DateTimeExtensions {
	/// <summary>
	/// Time left until fecha, e.g. "2h 05m" or "4m 10s"; "0m 00s" once it has passed.
	/// </summary>
	public static string RemainingToCompactString (this DateTime fecha) {
		TimeSpan t = fecha - DateTime.Now;
		if (t < TimeSpan.Zero) {
			t = TimeSpan.Zero;
		}
		if (t.TotalHours >= 1) {
			return (int)t.TotalHours + "h " + t.Minutes.ToString ("00") + "m";
		}
		return t.Minutes + "m " + t.Seconds.ToString ("00") + "s";
	}
}
