using System.Xml;

/// <summary>
/// A level reward that runs on a timer: it waits at its level once the trigger level is passed, for
/// duration seconds.
/// </summary>
public class TimedRewardData : RewardData
{
	public int level;
	public LevelMode levelMode;
	public int triggerLevel;
	public long duration;

	public TimedRewardData(string id, int level, LevelMode levelMode, int triggerLevel, long duration, XmlNodeList children)
		: base(id, children)
	{
		this.level = level;
		this.levelMode = levelMode;
		this.triggerLevel = triggerLevel;
		this.duration = duration;
	}
}
