// Stand-in for the I2 Localization library (namespace I2.Loc): term texts read from the terms resource
// I2Languages (src/Resources/I2Languages.txt), one "TERM=text" a line.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static Dictionary<string, string> terms;

		/// <summary>
		/// The term's text, or null for a term the resource lacks.
		/// </summary>
		public static string GetTermTranslation(string term)
		{
			if (terms == null)
			{
				terms = new Dictionary<string, string>();
				TextAsset asset = Resources.Load<TextAsset>("I2Languages");
				foreach (string line in asset.text.Split('\n'))
				{
					int separator = line.IndexOf('=');
					if (separator > 0)
						terms[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
				}
			}
			string text;
			return terms.TryGetValue(term, out text) ? text : null;
		}
	}
}
