using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world and its own PlayerPrefs folder.</summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string DataPath;

	protected EngineTest()
	{
		EngineHost.Reset();
		DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataPath);
		Application.persistentDataPath = DataPath;
		// Never the fixed host of the code's default setting: the setting points at this machine.
		PlayerPrefs.SetString("ApplyServerInfo", "{\"Name\":\"App1\",\"Host\":\"127.0.0.1\",\"Port\":9,\"AppID\":\"1234\",\"AppKey\":\"5678\"}");
	}

	/// <summary>What the start does (its rosters, the first scene), then the scenes given, as loading screens load them.</summary>
	protected static void LoadScenes(params string[] scenes)
	{
		Start.Rosters.Register();
		Application.LoadLevel(Start.Rosters.First);
		foreach (string scene in scenes) Application.LoadLevel(scene);
	}

	/// <summary>Runs frames, letting the network answer between them, until done; fails past the time.</summary>
	protected static void Until(Func<bool> done, double seconds = 5)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (!done())
		{
			Assert.True(DateTime.Now < end, "timed out");
			EngineHost.Frame();
			Thread.Sleep(2);
		}
	}

	public virtual void Dispose()
	{
		EngineHost.Reset();
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}
}
