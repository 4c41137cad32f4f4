using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The games of the tests run one at a time in this process
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the player does, in this process. Each test runs in a load context of its
// own, so that the statics of the game, the player and the stand-in start afresh for every game.
public class clGameHost
{
	private static readonly string[] cISOLATED = { "Stubs", "Game", "Player", "Game.Tests" };
	// The data folder of the running test: the tests run one at a time, and each removes it at its end
	public static readonly string cDATA = Path.Combine(Path.GetTempPath(), "stones-" + Environment.ProcessId);

	public readonly string pData;
	public readonly StringWriter pOut = new StringWriter();
	public readonly clPlayer pPlayer;

	public clGameHost() : this(cDATA)
	{
	}

	public clGameHost(string aData)
	{
		pData = aData;
		pPlayer = new clPlayer(aData, pOut);
	}

	private class clContext : AssemblyLoadContext
	{
		public clContext() : base("game", true)
		{
		}

		protected override Assembly Load(AssemblyName aName)
		{
			return Array.IndexOf(cISOLATED, aName.Name) >= 0 ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, aName.Name + ".dll")) : null;
		}
	}

	// Called first by each test: outside a context of its own, runs the calling test in a fresh one
	// and answers true; inside it, answers false and the test goes on.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool mRunIsolated()
	{
		if (AssemblyLoadContext.GetLoadContext(typeof(clGameHost).Assembly) != AssemblyLoadContext.Default)
		{
			return false;
		}

		MethodBase lTest = new StackFrame(1).GetMethod();
		try
		{
			mInNewContext(lTest.DeclaringType.FullName, lTest.Name, null);
		}
		finally
		{
			if (Directory.Exists(cDATA))
			{
				Directory.Delete(cDATA, true);
			}
		}
		return true;
	}

	// The game starts again on the same data, as after the player closed it: the static method
	// aPhase of the calling test's class runs in a fresh context with the data folder
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void mRestart(string aPhase)
	{
		mInNewContext(new StackFrame(1).GetMethod().DeclaringType.FullName, aPhase, pData);
	}

	private static void mInNewContext(string aClass, string aMethod, string aData)
	{
		clContext lContext = new clContext();
		try
		{
			Type lClass = lContext.LoadFromAssemblyName(new AssemblyName("Game.Tests")).GetType(aClass);
			MethodInfo lMethod = lClass.GetMethod(aMethod, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
			lMethod.Invoke(lMethod.IsStatic ? null : Activator.CreateInstance(lClass), lMethod.IsStatic ? new object[] { aData } : null);
		}
		catch (TargetInvocationException ex)
		{
			ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
		}
		finally
		{
			lContext.Unload();
		}
	}

	// Runs the commands; returns what the game printed meanwhile
	public string mRun(params string[] aCommands)
	{
		int lStart = pOut.GetStringBuilder().Length;
		foreach (string lCommand in aCommands)
		{
			Assert.True(pPlayer.mExecute(lCommand), "command failed: " + lCommand + "\n" + pOut.ToString().Substring(lStart));
		}
		return pOut.ToString().Substring(lStart);
	}

	public string mScreen()
	{
		return mRun("screen");
	}

	// The text shown by the active object of that name
	public string mText(string aName)
	{
		Match lMatch = Regex.Match(mScreen(), "^ *" + Regex.Escape(aName) + " [^\n]*text=\"([^\"]*)\"", RegexOptions.Multiline);
		Assert.True(lMatch.Success, aName + " shows no text");
		return lMatch.Groups[1].Value;
	}

	public void mStartRun()
	{
		mRun("wait 9", "tap PlayButton", "wait 3");
	}

	// Pulls the slingshot and lets the stone fly until the end-of-run popup
	public string mThrow()
	{
		return mRun("drag 0.5 0.6 0.5 0.45 0.3", "wait 14");
	}

	// Ten taps on the options' sound button open the debug features
	public void mOpenDebugFeatures()
	{
		mRun("tap SettingsButton", "wait 2");
		for (int i = 0; i < 10; i++)
		{
			mRun("tap SoundButton");
		}
		mRun("wait 1");
	}

	// Taps these debug buttons, then goes back to the run
	public void mDebug(params string[] aButtons)
	{
		mOpenDebugFeatures();
		foreach (string lButton in aButtons)
		{
			mRun("tap Dbg" + lButton);
		}
		mRun("tap CloseButton", "wait 1", "tap BackButton", "wait 2");
	}

	// The player owns a challenge stone and is on that day of the daily challenges
	public void mSetDay(int aMission, bool aLocked, DateTime aUnlockTime)
	{
		clGameRefs.pProfileManager.mSetShopPurchaseState(42, true);
		clGameRefs.pProfileManager.mSaveData();
		clTestFiles.mWriteMissions(mFile("ms.dat"), aMission, 0, false, aLocked, aUnlockTime);
	}

	public string mFile(string aName)
	{
		return Path.Combine(pData, aName);
	}
}
