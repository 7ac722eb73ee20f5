using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from an empty stand-in engine: no objects, scenes, time, input or saves.
public abstract class StandInTest
{
	protected StandInTest()
	{
		StandIn.Reset();
	}

	// Holds a button for one frame.
	protected static void Tap(object button)
	{
		StandIn.Hold(button);
		StandIn.Frame();
		StandIn.Release(button);
	}

	// Frames until the condition holds, for at most the given seconds.
	protected static void Until(System.Func<bool> done, float seconds = 20)
	{
		for (int i = 0; i < seconds / 0.02f && !done(); i++)
			StandIn.Frame();
		Assert.True(done());
	}
}
