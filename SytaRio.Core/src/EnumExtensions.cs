/*
 * Helpers that list the members of an enum and turn an enum value into display text, looking first
 * in localized resources and then in a StringValueAttribute.
 */
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Text;
using SytaRio.Core.Localization;

namespace SytaRio.Core
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The receiver is ignored and T decides which enum is listed. A T that is not an enum
        /// fails only when enumeration starts.
        /// </summary>
        public static IEnumerable<T> GetAllItems<T>(this Enum value)
        {
            foreach (var item in Enum.GetValues(typeof(T)))
            {
                yield return (T)item;
            }
        }

        public static IEnumerable<T> GetAllItems<T>() where T : struct
        {
            foreach (var item in Enum.GetValues(typeof(T)))
            {
                yield return (T)item;
            }
        }

        public static IEnumerable<int> GetAllItemsAsInt<T>() where T : struct
        {
            foreach (var item in Enum.GetValues(typeof(T)))
            {
                // Unboxing to int works only for int-backed enums, and any other underlying type
                // throws InvalidCastException.
                yield return (int)item;
            }
        }

        public static string GetStringValue(this Enum value)
        {
            Type type = value.GetType();
            string v = value.ToString();

            //Check first in our localised resource string.
            string resLookup = AppStrings.ResourceManager.GetString(type.Name + v);
            if (resLookup is not null)
                return resLookup;

            //Otherwise fallback on StringValueAttribute solution.
            var fieldInfo = type.GetField(v);
            // Values with no matching field, such as combined flags or undefined numbers, return
            // their ToString text.
            if (fieldInfo == null)
            {
                return v;
            }
            var attribs = fieldInfo.GetCustomAttributes(
                typeof(StringValueAttribute), false) as StringValueAttribute[];

            return attribs?.Length > 0 ? attribs[0].StringValue : v;

        }
    }
}
