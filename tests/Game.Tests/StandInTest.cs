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

	protected static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}
}
