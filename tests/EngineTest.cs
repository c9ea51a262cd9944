using System;
using System.IO;
using UnityEngine;

/// <summary>A fresh engine and a fresh, empty persistent data folder for each test.</summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataDir);
        Environment.SetEnvironmentVariable("AD_SWITCH", null);
        Engine.Echo = false;
        Engine.Reset();
    }

    public void Dispose()
    {
        if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
    }
}
