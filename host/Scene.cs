using UnityEngine;
using Velnotia.Core;

/// <summary>
/// The objects the game's Unity scene holds, built in code and wired as the scene would wire them.
/// Each area of the game adds its objects in its own Scene*.cs file, called from here, one line each.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        EngineLoop.Load(() =>
        {
            new GameObject("CoroutineLauncher").AddComponent<CoroutineLauncher>();
            new GameObject("AppModelInit").AddComponent<AppModelInit>();
            SceneInventory.Build();
            SceneBuilding.Build();
            SceneWorld.Build();
            SceneShop.Build();
            SceneCharacter.Build();
            SceneCrafting.Build();
        });
        EngineLoop.Frame();
    }
}
