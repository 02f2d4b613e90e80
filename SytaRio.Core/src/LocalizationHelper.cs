/*
 * Replaces the connector in a direction label with the localized AppStrings.To: " to " in any case
 * when present, otherwise " a ". Null or empty input is returned unchanged.
 */
using SytaRio.Core.Localization;

namespace SytaRio.Core
{
    public static class LocalizationHelper
    {
        public static string LocalizeDirection(string direction)
        {
            if (string.IsNullOrEmpty(direction))
            {
                return direction;
            }

            string divider = direction.Contains(" to ", StringComparison.OrdinalIgnoreCase) ? " to " : " a ";
            return direction.Replace(divider, AppStrings.To, StringComparison.OrdinalIgnoreCase);
        }
    }
}
