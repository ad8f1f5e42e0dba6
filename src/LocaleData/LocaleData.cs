/*
 * The window's texts, in English.
 */
using System.Collections.Generic;

namespace LocaleData
{
    public static class LocaleData
    {
        static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "Runing", "Running" },
            { "SetKey", "Set key" },
        };

        /// <summary>
        /// A key with no text comes back as it is.
        /// </summary>
        public static string Translate(string key) => texts.TryGetValue(key, out var text) ? text : key;
    }
}
