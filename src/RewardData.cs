/*
 * Holds a reward's payout in coins and virtual goods, built either from parsed XML or from given
 * values. The XML constructor reads child elements by name and ignores any others; absent ones
 * leave coins at zero and vGoods null.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// A reward's payout. Read from a reward element's children:
/// &lt;hardCoin&gt;5&lt;/hardCoin&gt;&lt;softCoin&gt;100&lt;/softCoin&gt;&lt;vGoods random="true"&gt;&lt;Bomb&gt;2&lt;/Bomb&gt;&lt;/vGoods&gt;.
/// </summary>
public class RewardData
{
	public string id;
	public int hardCoin;
	public int softCoin;
	public Dictionary<string, int> vGoods;
	public bool isVGoodsRandom;

	public RewardData(string id, XmlNodeList children)
	{
		this.id = id;
		foreach (XmlNode node in children)
		{
			switch (node.Name)
			{
			case "hardCoin":
				hardCoin = int.Parse(node.InnerText);
				break;
			case "softCoin":
				softCoin = int.Parse(node.InnerText);
				break;
			case "vGoods":
				XmlAttribute random = node.Attributes["random"];
				// Only the exact text "true" makes the goods random; a missing attribute means
				// false.
				isVGoodsRandom = random != null && random.Value == "true";
				vGoods = new Dictionary<string, int>();
				foreach (XmlNode good in node.ChildNodes)
				{
					// A repeated good name keeps its last count.
					vGoods[good.Name] = int.Parse(good.InnerText);
				}
				break;
			}
		}
	}

	public RewardData(string id, int hardCoin, int softCoin, Dictionary<string, int> vGoods, bool isVGoodsRandom)
	{
		this.id = id;
		this.hardCoin = hardCoin;
		this.softCoin = softCoin;
		this.vGoods = vGoods;
		this.isVGoodsRandom = isVGoodsRandom;
	}
}
