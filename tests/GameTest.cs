using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from an empty engine world and a fresh persistent data folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter m_Output = new StringWriter();

	protected GameTest()
	{
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "nailgame-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(EngineHost.DataPath);
		EngineHost.Reset();
		EngineHost.Output = m_Output;
	}

	public virtual void Dispose()
	{
		EngineHost.Reset();
		EngineHost.Output = Console.Out;
		try { Directory.Delete(EngineHost.DataPath, true); } catch (IOException) { }
	}
}
