using System;
using System.IO;

// Writes and reads the game's save files as a player's device would hold them.
public static class clTestFiles
{
	// The profile's last session is the last but one field (games played comes last)
	public static void mAgeProfile(string aPath, TimeSpan aAway)
	{
		byte[] lBytes = File.ReadAllBytes(aPath);
		// The session ticks sit 16 bytes from the end, followed by an 8-byte games-played count.
		int lAt = lBytes.Length - 16;
		// Subtracting ages the session; one hour away removes 36,000,000,000 ticks.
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
			// Completed takes a 4-byte int but locked a 1-byte bool; readers must match these
			// widths.
			lWriter.Write(aCompleted ? 1 : 0);
			lWriter.Write(aLocked);
			lWriter.Write(aUnlockTime.Ticks);
		}
	}

	public static int mReadMissionIndex(string aPath)
	{
		// Offset 4 skips the leading Int32 that mWriteMissions writes before the index.
		return BitConverter.ToInt32(File.ReadAllBytes(aPath), 4);
	}

	// A profile as an older version of the game wrote it (fields that version did not have are left out)
	public static void mWriteProfile(string aPath, int aVersion, long aTokens, int aBest, int aIndex, int aOwned, int aStrength)
	{
		using (BinaryWriter lWriter = new BinaryWriter(File.Create(aPath)))
		{
			lWriter.Write(aVersion);
			lWriter.Write(false);
			if (aVersion > 1)
			{
				lWriter.Write(false);
			}
			if (aVersion >= 5)
			{
				lWriter.Write(false);
			}
			lWriter.Write(3);
			if (aVersion > 1)
			{
				lWriter.Write(true);
			}
			lWriter.Write(0);
			lWriter.Write(aBest);
			lWriter.Write(aBest);
			lWriter.Write(aTokens);
			if (aVersion >= 3)
			{
				lWriter.Write(7);
			}
			lWriter.Write(aIndex);
			// The first aOwned product flags are owned.
			int lProducts = aVersion <= 2 ? 38 : (aVersion == 3 ? 42 : 52);
			for (int i = 0; i < lProducts; i++)
			{
				lWriter.Write(i < aOwned);
			}
			lWriter.Write(false);
			lWriter.Write(true);
			lWriter.Write(false);
			lWriter.Write(2);
			lWriter.Write(aStrength);
			lWriter.Write(0);
			lWriter.Write(0);
			lWriter.Write(0);
			lWriter.Write(1);
			lWriter.Write(DateTime.Now.Ticks);
			if (aVersion >= 6)
			{
				lWriter.Write(4L);
			}
		}
	}
}
