using System;

// Starts the game: `--data DIR` says where the save files go; one command a line on standard input.
public static class Program
{
	public static int Main(string[] aArgs)
	{
		string lData = "data";
		for (int i = 0; i < aArgs.Length - 1; i++)
		{
			if (aArgs[i] == "--data")
			{
				lData = aArgs[i + 1];
			}
		}

		clPlayer lPlayer = new clPlayer(lData, Console.Out);
		string lLine;
		while (!lPlayer.pHasQuit && (lLine = Console.ReadLine()) != null)
		{
			lPlayer.mExecute(lLine);
		}
		return 0;
	}
}
