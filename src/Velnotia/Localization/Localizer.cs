using I2.Loc;

namespace Velnotia.Localization
{
    /// <summary>
    /// Translates a localization key in the current language; usable as Localizer.Localize(key) or
    /// key.Localize(). A missing key comes back as the key itself.
    /// </summary>
    public static class Localizer
    {
        public static string Localize(this string key)
        {
            return LocalizationManager.GetTranslation(key);
        }
    }
}
