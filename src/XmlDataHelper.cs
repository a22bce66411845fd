using System.Xml;

public static class XmlDataHelper
{
	/// <summary>
	/// The text of parent's child element of that name, or null when there is none.
	/// </summary>
	public static string GetStringFromChild(XmlNode parent, string name)
	{
		XmlElement child = parent[name];
		return child != null ? child.InnerText : null;
	}

	public static int GetIntFromChild(XmlNode parent, string name)
	{
		string text = GetStringFromChild(parent, name);
		return text != null ? int.Parse(text) : 0;
	}

	/// <summary>
	/// Sets the text of parent's child element of that name, appending a new one when there is none.
	/// </summary>
	public static XmlNode SetNodeValue(XmlDocument doc, XmlNode parent, string name, string value)
	{
		XmlNode child = parent[name];
		if (child == null)
			child = parent.AppendChild(doc.CreateElement(name));
		child.InnerText = value;
		return child;
	}

	public static XmlNode SetNodeValue(XmlDocument doc, XmlNode parent, string name, long value)
	{
		return SetNodeValue(doc, parent, name, value.ToString());
	}
}
