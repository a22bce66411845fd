/*
 * A store offer pack, read from an XML element's id attribute.
 */
using System.Xml;

public class StoreOfferPack
{
	public string id;

	public StoreOfferPack(XmlNode node)
	{
		id = node.Attributes["id"].Value;
	}
}
