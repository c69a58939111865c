namespace Velnotia.Localization
{
    /// <summary>The localization keys of an item's name and description.</summary>
    public struct LocalizedItemKeys
    {
        public string NameKey;
        public string DescriptionKey;
    }
}
