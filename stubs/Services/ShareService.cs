// Stand-in for the platform's share sheet: prints what it was given to share.
using UnityEngine;

namespace Services
{
	public static class ShareService
	{
		public static void Share(string mFilePath, string mText, string mUrl)
		{
			Engine.Print("[share] " + mFilePath + " | " + mText + " | " + mUrl);
		}
	}
}
