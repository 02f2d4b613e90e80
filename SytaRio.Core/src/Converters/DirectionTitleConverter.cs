using System;
using SytaRio.Core.Localization;

namespace SytaRio.Core.Converters
{
    /// <summary>
    /// Shortens a direction title such as "North to Downtown" to its destination, "Downtown".
    /// </summary>
    public static class DirectionTitleConverter
    {
        public static string ShortenDirectionTitle(string title)
        {
            if (string.IsNullOrEmpty(title))
            {
                return title;
            }

            foreach (var divider in new[] { AppStrings.To, " to " })
            {
                var index = title.LastIndexOf(divider, StringComparison.OrdinalIgnoreCase);
                if (index >= 0)
                {
                    return title.Substring(index + divider.Length).Trim();
                }
            }

            return title;
        }
    }
}
