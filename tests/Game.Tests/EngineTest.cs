using System;
using System.IO;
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

	public virtual void Dispose()
	{
		EngineHost.Reset();
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}
}
