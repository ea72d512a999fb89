using System.Globalization;
using System.Resources;

namespace Common.Client
{
    /// <summary>
    /// Reads the library's embedded string resources for the current UI culture.
    /// </summary>
    public static class Localization
    {
        public static string GetString(string resourceSet, string key)
        {
            return new ResourceManager(resourceSet, typeof(Localization).Assembly).GetString(key, CultureInfo.CurrentUICulture);
        }
    }
}
