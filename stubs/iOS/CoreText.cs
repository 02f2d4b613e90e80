// Stand-in for CoreText (.NET for iOS): fonts and text attributes keep their values, and a
// framesetter works out how much of a text fits a size from the font size alone (see TextMetrics).
using CoreGraphics;
using Foundation;
using UIKit;

namespace CoreText
{
    public class CTFont : NSObject
    {
        public CTFont(string name, nfloat size)
        {
            FamilyName = name;
            Size = size;
        }

        public string FamilyName { get; }

        public nfloat Size { get; }
    }

    public class CTStringAttributes
    {
        public CTFont Font { get; set; }

        public CGColor ForegroundColor { get; set; }
    }

    public class CTFramesetter : NSObject
    {
        private readonly NSAttributedString _text;

        public CTFramesetter(NSAttributedString value)
        {
            _text = value;
        }

        /// <summary>The size the range of the text takes within the constraints, and how much of it fits.</summary>
        public CGSize SuggestFrameSize(NSRange stringRange, NSDictionary frameAttributes, CGSize constraints, out NSRange fitRange)
        {
            var font = _text.Runs.Select(run => run.Attributes?.Font).LastOrDefault(f => f is not null) ?? UIFont.SystemFontOfSize(17);
            var length = stringRange.Length == 0 ? _text.Length - stringRange.Location : stringRange.Length;
            var fit = TextMetrics.Fit((int)length, font.PointSize, constraints, out var size);
            fitRange = new NSRange(stringRange.Location, fit);
            return size;
        }
    }
}

namespace UIKit
{
    /// <summary>
    /// How much room text takes, with no fonts to measure: each character is as wide as half the font
    /// size, and a line is as high as 1.2 times the font size.
    /// </summary>
    internal static class TextMetrics
    {
        public static CGSize Size(string text, nfloat fontSize) => new CGSize((text?.Length ?? 0) * fontSize / 2, fontSize * 1.2f);

        /// <summary>How many of the characters fit the size, wrapping lines, and the size they take.</summary>
        public static int Fit(int length, nfloat fontSize, CGSize constraints, out CGSize size)
        {
            var perLine = Math.Max(1, (int)(constraints.Width / (fontSize / 2)));
            var lines = Math.Max(1, (int)(constraints.Height / (fontSize * 1.2f)));
            var fit = Math.Min(length, perLine * lines);
            var usedLines = Math.Max(1, (fit + perLine - 1) / perLine);
            size = new CGSize(Math.Min(fit, perLine) * fontSize / 2, usedLines * fontSize * 1.2f);
            return fit;
        }
    }
}
