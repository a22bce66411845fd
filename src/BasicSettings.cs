using System.Xml;

public class BasicSettings
{
	/// <summary>
	/// Bars in one energy.
	/// </summary>
	public int energyUnit;

	public BasicSettings(XmlNode node)
	{
		energyUnit = XmlDataHelper.GetIntFromChild(node, "energyUnit");
	}
}
