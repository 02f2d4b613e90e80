/*
 * Lists every member of an enum type as typed values or as ints, and maps an enum value to the
 * text of its StringValueAttribute, falling back to its name.
 */
using System;
using System.Collections.Generic;

namespace SytaRio.Core.Common
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The receiver value is never read; only T decides which enum's members are returned.
        /// </summary>
        public static IEnumerable<T> GetAllItems<T>(this Enum value)
        {
            foreach (var item in Enum.GetValues(typeof(T)))
                yield return (T)item;
        }

        public static IEnumerable<T> GetAllItems<T>() where T: struct
        {
            foreach (var item in Enum.GetValues(typeof(T)))
                yield return (T)item;
        }

        public static IEnumerable<int> GetAllItemsAsInt<T>() where T : struct
        {
            foreach (var item in Enum.GetValues(typeof(T)))
                yield return (int)item;
        }

        public static string GetStringValue(this Enum value)
        {
            var attributes = value.GetType()
                .GetField(value.ToString())
                .GetCustomAttributes(typeof(StringValueAttribute), false) as StringValueAttribute[];
            // Without a StringValueAttribute the member name from ToString is returned; otherwise
            // only the first attribute's text is used.
            if (attributes == null || attributes.Length == 0)
                return value.ToString();
            return attributes[0].StringValue;
        }
    }
}
