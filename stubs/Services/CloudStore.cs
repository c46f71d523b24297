// Stands in for the platform's cloud key-value store: a small working replacement kept in
// "cloud.txt" in Application.persistentDataPath, one "key<TAB>value" a line.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Services
{
	public static class CloudStore
	{
		private static string path;
		private static Dictionary<string, string> values = new Dictionary<string, string>();

		static CloudStore()
		{
			Engine.OnReset += () => path = null;
		}

		// Reads the file again whenever the data folder changed (or after a reset).
		private static void Load()
		{
			string tmpPath = Path.Combine(Application.persistentDataPath, "cloud.txt");
			if (tmpPath == path)
			{
				return;
			}
			path = tmpPath;
			values.Clear();
			if (File.Exists(path))
			{
				foreach (string tmpLine in File.ReadAllLines(path))
				{
					int tmpTab = tmpLine.IndexOf('\t');
					if (tmpTab > 0)
					{
						values[tmpLine.Substring(0, tmpTab)] = tmpLine.Substring(tmpTab + 1);
					}
				}
			}
		}

		/// <summary>
		/// An unknown key reads as an empty string.
		/// </summary>
		public static string GetString(string mKey)
		{
			Load();
			string tmpValue;
			return values.TryGetValue(mKey, out tmpValue) ? tmpValue : string.Empty;
		}

		public static void SetString(string mKey, string mValue)
		{
			Load();
			values[mKey] = mValue;
			List<string> tmpLines = new List<string>();
			foreach (KeyValuePair<string, string> tmpPair in values)
			{
				tmpLines.Add(tmpPair.Key + "\t" + tmpPair.Value);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, tmpLines);
			Engine.Print("[cloud] save " + mKey + " = " + mValue);
		}
	}
}
