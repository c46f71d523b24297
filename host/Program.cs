// The start: `dotnet run --project host [-- --data DIR --seed N --screen WxH]`, then one command a
// line on standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] mArgs)
	{
		string tmpData = Path.Combine(Directory.GetCurrentDirectory(), "data");
		int tmpSeed = Environment.TickCount;
		int tmpWidth = 1080;
		int tmpHeight = 1920;
		for (int i = 0; i + 1 < mArgs.Length; i += 2)
		{
			if (mArgs[i] == "--data")
			{
				tmpData = Path.GetFullPath(mArgs[i + 1]);
			}
			else if (mArgs[i] == "--seed")
			{
				tmpSeed = int.Parse(mArgs[i + 1]);
			}
			else if (mArgs[i] == "--screen")
			{
				string[] tmpSize = mArgs[i + 1].Split('x');
				tmpWidth = int.Parse(tmpSize[0]);
				tmpHeight = int.Parse(tmpSize[1]);
			}
		}
		GameHost.Start(tmpData, tmpSeed, tmpWidth, tmpHeight);
		string tmpLine;
		while ((tmpLine = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + tmpLine);
			if (!GameHost.Command(tmpLine))
			{
				return;
			}
		}
		PlayerPrefs.Save();
	}
}
