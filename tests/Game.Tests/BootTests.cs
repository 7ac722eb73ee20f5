using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : StandInTest
{
	[Fact]
	public void SplashLoadsTheMenuAfterOneSecondAndKeepsPersistentObjects()
	{
		GameObject kept = null, dropped = null;
		StandIn.Scene(0, "Splash", () =>
		{
			Make("Splash").AddComponent<FadeOutSplashScreen>();
			kept = Make("Music");
			kept.AddComponent<DontDestroyOnLoad>();
			dropped = Make("Logo");
		});
		StandIn.Load(0);

		StandIn.Run(0.9f);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		StandIn.Run(0.12f);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Assert.True(kept);
		Assert.False(dropped);
	}
}
