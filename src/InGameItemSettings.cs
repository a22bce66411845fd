using System.Xml;

/// <summary>
/// An item of the game settings: &lt;item key="Energy" maxAmount="50" count="25" unlockLevel="1"/&gt;.
/// </summary>
public class InGameItemSettings
{
	public string key;
	public int maxAmount;
	public int unlockLevel;

	public InGameItemSettings(XmlNode node)
	{
		key = node.Attributes["key"].Value;
		maxAmount = int.Parse(node.Attributes["maxAmount"].Value);
		unlockLevel = int.Parse(node.Attributes["unlockLevel"].Value);
	}
}
