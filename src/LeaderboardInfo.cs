/*
 * Holds the leaderboard names; the weekly name has the week of the year appended, worked out once
 * with weeks starting on Monday.
 */
using System.Globalization;

public static class LeaderboardInfo {

    private static int currentWeek = DateTimeFormatInfo.CurrentInfo.Calendar.GetWeekOfYear(System.DateTime.Now, CalendarWeekRule.FirstDay,System.DayOfWeek.Monday);

	public static string GLOBAL_LEADERBOARD = "Global leaderboard";
	public static string WEEKLY_LEADERBOARD = "Weekly leaderboard" + currentWeek;
}
