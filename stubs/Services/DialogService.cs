// Stand-in for the platform's native message box: prints title and message and answers as if
// OK was pressed.
using System;
using UnityEngine;

namespace Services
{
	public static class DialogService
	{
		public static void Show(string mTitle, string mMessage, Action mOnOk)
		{
			Engine.Print("[dialog] " + mTitle + ": " + mMessage);
			if (mOnOk != null)
			{
				mOnOk();
			}
		}
	}
}
