/*
 * Language-binding parser that falls back to LocalizedTextSource when a binding names no text
 * source.
 */
using MvvmCross.Binding.Parse.Binding.Lang;

namespace SytaRio.Droid
{
    public class MvxLanguageBindingParserFix : MvxLanguageBindingParser
    {
        public MvxLanguageBindingParserFix()
        {
            DefaultTextSourceName = "LocalizedTextSource";
        }
    }
}
