using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// One boss type's settings from the game settings, by level:
/// &lt;boss type="Iron"&gt;&lt;settings level="1" actionTimeMax="6,5,4,3" actionTimeMin="4,3,2,1" actionOnceRatio="0,0.2,0.4,0.6"/&gt;&lt;/boss&gt;.
/// Each array holds one value a stage.
/// </summary>
public class BossData
{
	public class BossSettings
	{
		public float[] actionTimeMax;
		public float[] actionTimeMin;
		public float[] actionOnceRatio;
	}

	public BossType type;
	private SortedDictionary<int, BossSettings> settings = new SortedDictionary<int, BossSettings>();

	public BossData(XmlNode node)
	{
		type = Boss.GetType(node.Attributes["type"].Value);
		foreach (XmlNode levelNode in node.ChildNodes)
		{
			BossSettings bossSettings = new BossSettings();
			bossSettings.actionTimeMax = ParseFloats(levelNode, "actionTimeMax");
			bossSettings.actionTimeMin = ParseFloats(levelNode, "actionTimeMin");
			bossSettings.actionOnceRatio = ParseFloats(levelNode, "actionOnceRatio");
			settings[int.Parse(levelNode.Attributes["level"].Value)] = bossSettings;
		}
	}

	/// <summary>
	/// The settings of that level, else of the highest level below it; null when none is at or below it.
	/// </summary>
	public BossSettings GetBossSettings(int level)
	{
		BossSettings found = null;
		foreach (KeyValuePair<int, BossSettings> pair in settings)
		{
			if (pair.Key <= level)
				found = pair.Value;
		}
		return found;
	}

	private static float[] ParseFloats(XmlNode node, string name)
	{
		string[] values = node.Attributes[name].Value.Split(',');
		float[] result = new float[values.Length];
		for (int i = 0; i < values.Length; i++)
			result[i] = float.Parse(values[i], CultureInfo.InvariantCulture);
		return result;
	}
}
