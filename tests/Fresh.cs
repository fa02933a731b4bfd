/*
 * Runs the tests one at a time, because the engine, the pool and the save data are static state
 * that every test shares. xUnit builds a new instance for each test. The constructor points
 * PERSISTENT_DATA_PATH at a fresh temp folder before resetting the engine and the singletons, and
 * Dispose reads Engine.Errors before the reset clears them.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no objects, an empty save folder and a fixed seed.
/// </summary>
public abstract class Fresh : IDisposable
{
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter Output = new StringWriter();

    protected Fresh()
    {
        Directory.CreateDirectory(SaveDir);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveDir);
        Engine.Reset();
        Engine.Output = Output;
        SigleManger<PoolManager>.instatnce.ClearPool();
        System_ArchiveData_StoreData.Instance.clear_data();
        System_ArchiveData_StoreData.Instance.is_zombieking = false;
        UnityEngine.Random.InitState(7);
    }

    protected static System_ArchiveData_StoreData Save => System_ArchiveData_StoreData.Instance;

    public void Dispose()
    {
        var errors = string.Join("\n", Engine.Errors);
        Engine.Reset();
        Engine.Output = Console.Out;
        Directory.Delete(SaveDir, true);
        // The assert comes after cleanup, so the folder is deleted and the engine reset even when
        // the game threw.
        Assert.True(errors == "", "the game threw: " + errors);
    }
}
