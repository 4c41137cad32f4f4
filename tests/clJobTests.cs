using System.IO;
using Xunit;

// One short test a job, each through the player's scene, frames and commands.
public class clJobTests
{
	[Fact]
	public void Start_ShowsTheSplashAndPercentage_ThenTheMainMenu()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();

		lGame.mRun("wait 1");
		Assert.Contains("SplashTitle texture=Splash_iPhone6", lGame.mScreen());

		lGame.mRun("wait 5.1");
		Assert.Matches("^[0-9]+$", lGame.mText("LoadingText"));

		lGame.mRun("wait 3");
		Assert.Contains("PlayButton sprite=button [tap]", lGame.mScreen());
		Assert.True(File.Exists(lGame.mFile("profiles.dat")));
		Assert.True(File.Exists(lGame.mFile("sound.dat")));
	}

	[Fact]
	public void MainMenu_SoundRateAndSettings()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mRun("wait 9");

		lGame.mRun("tap SoundButton");
		Assert.Contains("SoundButton sprite=sound_off", lGame.mScreen());
		Assert.Equal(new byte[] { 0, 0 }, File.ReadAllBytes(lGame.mFile("sound.dat")));

		Assert.Contains("OpenURL: market://details?id=com.calvora.generic", lGame.mRun("tap RateButton"));

		lGame.mRun("tap SettingsButton", "wait 2");
		Assert.Contains("SubOptions(Clone)", lGame.mScreen());
	}
}
