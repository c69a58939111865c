namespace Velnotia.Core.DevMode
{
    /// <summary>
    /// Developer-only switches listed in the DevModeSettings asset.
    /// </summary>
    public enum DevModeFeature
    {
        UseDevServer,
        NoAds,
        AlwaysShowAds,
        QuickResourcesRespawn,
    }
}
