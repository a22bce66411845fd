/// <summary>
/// A timed reward's saved status and start time, by id; UserData keeps them in a list, changed in
/// place.
/// </summary>
public class TimedRewardStatusData
{
	public string id;
	public TimedRewardStatus status;
	public long startTime;

	public TimedRewardStatusData(string id, TimedRewardStatus status, long startTime)
	{
		this.id = id;
		this.status = status;
		this.startTime = startTime;
	}

	public enum TimedRewardStatus
	{
		NotSetted,
		Running,
		Expired,
		Unlocked,
		Collected
	}
}
