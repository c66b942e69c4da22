/*
 * Gives each test a freshly reset engine and its own temporary prefs file, then resets again and
 * deletes that file afterwards.
 */
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : IDisposable
{
	protected EngineTest()
	{
		Engine.Reset();
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
		PlayerPrefs.DeleteAll();
	}

	public virtual void Dispose()
	{
		Engine.Reset();
		File.Delete(PlayerPrefs.FilePath);
	}
}
