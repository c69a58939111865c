using UnityEngine;
using UnityEngine.SceneManagement;
using Velnotia.Core;

/// <summary>
/// The objects the game's Unity scene holds, built in code and wired as the scene would wire them.
/// Each area of the game adds its objects in its own Scene*.cs file, called from here, one line each.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        // The start scene: the boot objects and the device sign-in gate, which loads the game scene.
        EngineLoop.Load(() =>
        {
            new GameObject("CoroutineLauncher").AddComponent<CoroutineLauncher>();
            new GameObject("AppModelInit").AddComponent<AppModelInit>();
            SceneDaily.BuildSignIn();
            SceneWorld.BuildLoadingScreen();
        });
        // The game scene: each area's objects.
        SceneManager.RegisterScene(SceneDaily.GameScene, () =>
        {
            new GameObject("CoroutineLauncher").AddComponent<CoroutineLauncher>();
            new GameObject("AppModelInit").AddComponent<AppModelInit>();
            SceneDaily.Build();
            SceneInventory.Build();
            SceneBuilding.Build();
            SceneWorld.Build();
            SceneShop.Build();
            SceneCharacter.Build();
            SceneCrafting.Build();
            SceneDaily.BuildTutorial(); // after the HUD's buttons and the player's view
        });
        EngineLoop.Frame();
        SceneDaily.AwaitSignIn();
    }
}
