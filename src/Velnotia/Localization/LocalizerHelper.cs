namespace Velnotia.Localization
{
    public static class LocalizerHelper
    {
        /// <summary>
        /// Called when the built-in GameState loads. The game's terms, the config's store and pack keys among them,
        /// ship with the localization data in Resources, so there is nothing left to generate at run time.
        /// </summary>
        public static void GenerateLocalization()
        {
        }
    }
}
