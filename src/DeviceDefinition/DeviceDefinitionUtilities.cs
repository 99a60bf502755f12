using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace Solmetix.BL.DeviceDefinition.Parser
{
    public static class DeviceDefinitionUtilities
    {
        private static readonly ResourceManager Translations = new ResourceManager("Solmetix.DeviceDefinition.Translations", typeof(DeviceDefinitionUtilities).Assembly);

        /// <summary>
        /// Gives every key of the neutral translations with its text in the culture given, or the
        /// neutral text where that culture lacks the key.
        /// </summary>
        public static Dictionary<string, string> GetTranslations(CultureInfo culture)
        {
            Dictionary<string, string> translations = new Dictionary<string, string>();

            foreach (DictionaryEntry entry in Translations.GetResourceSet(CultureInfo.InvariantCulture, true, false))
            {
                string key = (string)entry.Key;

                translations[key] = Translations.GetString(key, culture);
            }

            return translations;
        }
    }
}
