using UnityEngine;
using Velnotia.Core;

/// <summary>
/// The objects the game's Unity scene holds, built in code and wired as the scene would wire them.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        new GameObject("CoroutineLauncher").AddComponent<CoroutineLauncher>();
        new GameObject("AppModelInit").AddComponent<AppModelInit>();
        EngineLoop.Frame();
    }
}
