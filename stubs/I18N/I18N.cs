// Replacement for the I18N asset (Honeti): texts by key from Resources/Languages (tab-separated:
// key, then one column per language named by its LanguageCode), the language saved in PlayerPrefs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Honeti
{
	public enum LanguageCode
	{
		EN,
		ZH
	}

	public class I18N : MonoBehaviour
	{
		public static I18N instance;

		/// <summary>
		/// The languages of the data file's columns, in their order.
		/// </summary>
		public List<LanguageCode> _availableLangs = new List<LanguageCode>();
		public LanguageCode _gameLang = LanguageCode.EN;

		Dictionary<string, string[]> texts = new Dictionary<string, string[]>();

		void Awake()
		{
			if (instance)
			{
				DestroyImmediate(this.gameObject);
				return;
			}
			instance = this;
			DontDestroyOnLoad(this.gameObject);

			string[] tmpLines = Resources.Load<TextAsset>("Languages").text.Replace("\r", "").Split('\n');
			string[] tmpHeader = tmpLines[0].Split('\t');
			for (int i = 1; i < tmpHeader.Length; i++)
			{
				_availableLangs.Add((LanguageCode)Enum.Parse(typeof(LanguageCode), tmpHeader[i]));
			}
			for (int i = 1; i < tmpLines.Length; i++)
			{
				string[] tmpRow = tmpLines[i].Split('\t');
				if (tmpRow.Length > 1)
				{
					texts[tmpRow[0]] = tmpRow;
				}
			}

			LanguageCode tmpSaved;
			if (Enum.TryParse(PlayerPrefs.GetString("Language"), out tmpSaved) && _availableLangs.Contains(tmpSaved))
			{
				_gameLang = tmpSaved;
			}
			else
			{
				_gameLang = _availableLangs[0];
			}
		}

		/// <summary>
		/// The text of mKey in _gameLang; an unknown key comes back as asked.
		/// </summary>
		public string getValue(string mKey)
		{
			string[] tmpRow;
			if (texts.TryGetValue(mKey, out tmpRow))
			{
				return tmpRow[_availableLangs.IndexOf(_gameLang) + 1];
			}
			return mKey;
		}

		public void setLanguage(LanguageCode mCode)
		{
			_gameLang = mCode;
			PlayerPrefs.SetString("Language", mCode.ToString());
		}
	}
}
