using SytaRio.Droid.Converters;

namespace SytaRio.Droid
{
    /// <summary>
    /// Converters that bindings name through this class; Setup adds it to the value converter
    /// holders, so each is also found by its name.
    /// </summary>
    public class ConvertersHolder
    {
        public static readonly LogToStringConverter LogToString = new LogToStringConverter();
    }
}
