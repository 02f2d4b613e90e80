using System;

namespace SytaRio.Core
{
    /// <summary>
    /// Display text of an enum member, read by GetStringValue when no localised resource exists.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public StringValueAttribute(string value)
        {
            StringValue = value;
        }

        public string StringValue { get; }
    }
}
