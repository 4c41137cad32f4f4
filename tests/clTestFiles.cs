using System;
using System.IO;

// Writes and reads the game's save files as a player's device would hold them.
public static class clTestFiles
{
	// The profile's last session is the last but one field (games played comes last)
	public static void mAgeProfile(string aPath, TimeSpan aAway)
	{
		byte[] lBytes = File.ReadAllBytes(aPath);
		int lAt = lBytes.Length - 16;
		long lTicks = BitConverter.ToInt64(lBytes, lAt) - aAway.Ticks;
		BitConverter.GetBytes(lTicks).CopyTo(lBytes, lAt);
		File.WriteAllBytes(aPath, lBytes);
	}

	public static void mWriteMissions(string aPath, int aIndex, int aExecuted, bool aCompleted, bool aLocked, DateTime aUnlockTime)
	{
		using (BinaryWriter lWriter = new BinaryWriter(File.Create(aPath)))
		{
			lWriter.Write(1);
			lWriter.Write(aIndex);
			lWriter.Write(aExecuted);
			lWriter.Write(aCompleted ? 1 : 0);
			lWriter.Write(aLocked);
			lWriter.Write(aUnlockTime.Ticks);
		}
	}

	public static int mReadMissionIndex(string aPath)
	{
		return BitConverter.ToInt32(File.ReadAllBytes(aPath), 4);
	}
}
