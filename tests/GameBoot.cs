using System.IO;
using UnityEngine;
using Velnotia.Core;

/// <summary>
/// The game booted inside the test process, as the scene's boot objects start it; once per process.
/// </summary>
public static class GameBoot
{
    public static string DataDir;

    public static void Ensure()
    {
        if (DataDir != null) return;
        DataDir = Directory.CreateTempSubdirectory("velnotia-inproc").FullName;
        EngineLoop.Reset(DataDir, false);
        EngineLoop.Load(() => new GameObject("CoroutineLauncher").AddComponent<CoroutineLauncher>());
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AppModel).TypeHandle);
        // The remote config comes from this machine only.
        AppModel.GameState.OutGameConfig.ApiServer = "http://127.0.0.1:9";
        EngineLoop.Frame();
    }
}
