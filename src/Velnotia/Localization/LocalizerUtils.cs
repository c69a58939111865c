using I2.Loc;
using TMPro;

namespace Velnotia.Localization
{
    /// <summary>
    /// Keys of an item or a named text: the name under the name itself, the title and description
    /// under name + "TitleKey" and name + "DescKey".
    /// </summary>
    public static class LocalizerUtils
    {
        public struct TitleAndDesc
        {
            public string Title;
            public string Desc;
        }

        public static TitleAndDesc GetTitleAndDesc(string name)
        {
            return new TitleAndDesc
            {
                Title = Localizer.Localize(name + "TitleKey"),
                Desc = Localizer.Localize(name + "DescKey")
            };
        }

        public static LocalizedItemKeys GetItemKeys(string itemName)
        {
            return new LocalizedItemKeys { NameKey = itemName, DescriptionKey = itemName + "DescKey" };
        }

        public static string GetName(this string itemName)
        {
            return Localizer.Localize(GetItemKeys(itemName).NameKey);
        }

        /// <summary>Shows the key's text in the label; a label with a Localize component follows language changes.</summary>
        public static void Localize(TextMeshProUGUI label, string key)
        {
            var localize = label.GetComponent<Localize>();
            if (localize != null)
                localize.SetTerm(key);
            else
                label.text = Localizer.Localize(key);
        }
    }
}
