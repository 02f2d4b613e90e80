// Stand-in for Android.Text(.Style) (Mono.Android): HTML is read into styled text whose characters
// are the text without its tags (entities decoded, <br> as a line break); the tags themselves are
// kept as the source. A spannable string keeps its spans. A static layout breaks text into lines of
// the width given, at spaces where it can, by the paint's measure of the characters.
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public class SpannedString : Java.Lang.Object, ISpanned
    {
        private readonly string _text;

        public SpannedString(string text)
        {
            _text = text;
        }

        public override string ToString() => _text;
    }

    /// <summary>Text read from HTML: ToString gives its characters, Source the markup it came from.</summary>
    public class HtmlSpanned : SpannedString
    {
        public HtmlSpanned(string source, string text) : base(text)
        {
            Source = source;
        }

        public string Source { get; }
    }

    [Flags]
    public enum SpanTypes
    {
        ExclusiveExclusive = 33,
    }

    /// <summary>Text with spans: keeps each span with its range and flags.</summary>
    public class SpannableString : SpannedString
    {
        private readonly List<(Java.Lang.Object Span, int Start, int End, SpanTypes Flags)> _spans = new();

        public SpannableString(Java.Lang.ICharSequence source) : base(source?.ToString())
        {
        }

        public IReadOnlyList<(Java.Lang.Object Span, int Start, int End, SpanTypes Flags)> Spans => _spans;

        public int Length() => ToString()?.Length ?? 0;

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => _spans.Add((what, start, end, flags));
    }

    public class TextPaint : Android.Graphics.Paint
    {
        public TextPaint(Android.Graphics.Paint p) : base(p)
        {
        }
    }

    public static class TextUtils
    {
        public enum TruncateAt
        {
            End = 3,
        }
    }

    public abstract class Layout : Java.Lang.Object
    {
        public enum Alignment
        {
            AlignNormal = 0,
        }
    }

    /// <summary>Text broken into lines no wider than the width, at the last space that fits or else where it must; drawn line by line.</summary>
    public class StaticLayout : Layout
    {
        private readonly List<int> _lineEnds = new();
        private readonly string _source;
        private readonly int _start;
        private readonly TextPaint _paint;

        public StaticLayout(string source, int bufstart, int bufend, TextPaint paint, int outerwidth, Alignment align, float spacingmult, float spacingadd, bool includepad, TextUtils.TruncateAt ellipsize, int ellipsizedWidth)
        {
            (_source, _start, _paint) = (source, bufstart, paint);
            var charWidth = paint.MeasureText("x");
            var perLine = charWidth <= 0 ? int.MaxValue : Math.Max(1, (int)(outerwidth / charWidth));
            var start = bufstart;
            while (start < bufend)
            {
                var end = Math.Min(bufend, start + perLine);
                if (end < bufend)
                {
                    var space = source.LastIndexOf(' ', end - 1, end - start);
                    if (space > start)
                        end = space + 1;
                }
                _lineEnds.Add(end);
                start = end;
            }
            if (_lineEnds.Count == 0)
                _lineEnds.Add(bufend);
        }

        public int LineCount => _lineEnds.Count;

        /// <summary>The offset after the last character of the line.</summary>
        public int GetLineEnd(int line) => _lineEnds[line];

        /// <summary>Draws its lines, one under the other.</summary>
        public void Draw(Android.Graphics.Canvas canvas)
        {
            for (int line = 0, start = _start; line < _lineEnds.Count; start = _lineEnds[line++])
                canvas.DrawText(_source.Substring(start, _lineEnds[line] - start).TrimEnd(), 0, (line + 1) * _paint.TextSize, _paint);
        }
    }

    [Flags]
    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
        ModeCompact = 63,
    }

    public static class Html
    {
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var text = Regex.Replace(source ?? string.Empty, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return new HtmlSpanned(source, WebUtility.HtmlDecode(text));
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
    }
}

namespace Android.Text.Style
{
    public class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Android.Graphics.Color color)
        {
            ForegroundColor = color;
        }

        public Android.Graphics.Color ForegroundColor { get; }
    }
}
