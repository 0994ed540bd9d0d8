/// <summary>
/// Holds one notice's identifiers, small numeric fields and display strings, and builds Text as a
/// relative age by comparing StartTime with the client's last server time.
/// </summary>
public class TimedNotice {
	public string Code;
	public string Tag;
	public sbyte Level;
	public sbyte Rank;
	public sbyte Slot;
	public sbyte Tier;
	public short Flags;
	public string Title = "";
	public string Text = "";
	public sbyte Priority = -1;
	public long StartTime = -1;
	public short Stage = -1;
	public TimedNotice(string code, string title, sbyte level, sbyte levelOverride, sbyte rank){
		this.Code = code;
		this.Level = level;
		this.Level = levelOverride;
		this.Rank = rank;
		this.Title = title;
	}
	public void FormatElapsedDuration(){
		// Divides the millisecond difference by 1000 to get whole seconds. For example, 5400
		// seconds falls in the hour branch and reads as 1 hour and 30 minutes.
		long num = (GameClient.LastServerTime - StartTime) / 1000;
		// Any gap under a minute, negative ones included, shows as 1 minute.
		if(num < 60)
			Text = "1" + Strings.MinutesAgo;
		else if(num < 3600)
			Text = (num / 60) + Strings.MinutesAgo;
		else if(num < 86400)
			Text = (num / 3600) + Strings.Hours + " " + (num % 3600 / 60) + Strings.MinutesAgo;
		else if(num < 604800)
			Text = (num / 86400) + " " + Strings.DaysAgo;
		else
			Text = Strings.LongAgo;
	}
	/// <summary>
	/// Title and Text stay empty.
	/// </summary>
	public TimedNotice(string code, sbyte level){
		this.Code = code;
		this.Level = level;
	}
}
