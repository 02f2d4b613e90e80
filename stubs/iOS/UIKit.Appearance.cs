// Stand-in for the values of UIKit (.NET for iOS) that describe how things look: colours keep their
// components, fonts their size and weight, images their name and the file they came from, text
// attributes what they were given; and the enums the code names. Nothing is drawn with them.
using CoreGraphics;
using Foundation;

namespace UIKit
{
    /// <summary>A colour: its red, green, blue and alpha components between 0 and 1.</summary>
    public class UIColor : NSObject
    {
        private readonly nfloat _red;
        private readonly nfloat _green;
        private readonly nfloat _blue;
        private readonly nfloat _alpha;

        public UIColor(nfloat red, nfloat green, nfloat blue, nfloat alpha)
        {
            _red = red;
            _green = green;
            _blue = blue;
            _alpha = alpha;
        }

        public static UIColor Black { get; } = new UIColor(0, 0, 0, 1);

        public static UIColor White { get; } = new UIColor(1, 1, 1, 1);

        public static UIColor Clear { get; } = new UIColor(0, 0, 0, 0);

        public static UIColor Gray { get; } = new UIColor(0.5f, 0.5f, 0.5f, 1);

        public static UIColor Red { get; } = new UIColor(1, 0, 0, 1);

        public static UIColor Orange { get; } = new UIColor(1, 0.5f, 0, 1);

        /// <summary>
        /// Always black here; UIKit's label colour is dynamic and turns light in dark mode.
        /// </summary>
        public static UIColor Label => Black;

        public static UIColor Link { get; } = new UIColor(0, 0.478f, 1, 1);

        /// <summary>
        /// Always white here; UIKit's system background colour is dynamic and turns dark in dark
        /// mode.
        /// </summary>
        public static UIColor SystemBackground => White;

        public CGColor CGColor => new CGColor(_red, _green, _blue, _alpha);

        public static UIColor FromRGB(int red, int green, int blue) => new UIColor(red / 255f, green / 255f, blue / 255f, 1);

        public static UIColor FromWhiteAlpha(nfloat white, nfloat alpha) => new UIColor(white, white, white, alpha);

        public UIColor ColorWithAlpha(nfloat alpha) => new UIColor(_red, _green, _blue, alpha);

        public override bool Equals(object obj) => obj is UIColor other && other._red == _red && other._green == _green && other._blue == _blue && other._alpha == _alpha;

        public override int GetHashCode() => HashCode.Combine(_red, _green, _blue, _alpha);

        public override string Description => $"UIColor({_red}, {_green}, {_blue}, {_alpha})";
    }

    public enum UIFontWeight
    {
        UltraLight,
        Thin,
        Light,
        Regular,
        Medium,
        Semibold,
        Bold,
        Heavy,
        Black,
    }

    public class UIFont : NSObject
    {
        private UIFont(string name, nfloat pointSize, UIFontWeight weight)
        {
            Name = name;
            PointSize = pointSize;
            Weight = weight;
        }

        public string Name { get; }

        public nfloat PointSize { get; }

        public UIFontWeight Weight { get; }

        public static UIFont SystemFontOfSize(nfloat size) => SystemFontOfSize(size, UIFontWeight.Regular);

        public static UIFont SystemFontOfSize(nfloat size, UIFontWeight weight) => new UIFont(".SFUI", size, weight);

        /// <summary>
        /// Always gives a regular-weight font here, even for a name no installed font has, whereas
        /// UIKit returns null for such a name.
        /// </summary>
        public static UIFont FromName(string name, nfloat size) => new UIFont(name, size, UIFontWeight.Regular);
    }

    public enum UIImageRenderingMode
    {
        Automatic,
        AlwaysOriginal,
        AlwaysTemplate,
    }

    /// <summary>An image: the name or file it was loaded from; its pixels are not read.</summary>
    public class UIImage : NSObject
    {
        public UIImage()
        {
        }

        public UIImage(CGImage cgImage)
        {
            CGImage = cgImage;
        }

        private UIImage(string name, UIImageRenderingMode renderingMode)
        {
            Name = name;
            RenderingMode = renderingMode;
            CGImage = new CGImage();
        }

        public string Name { get; }

        public UIImageRenderingMode RenderingMode { get; }

        public CGImage CGImage { get; }

        /// <summary>
        /// The image of that name among the main bundle's resources (the name as given, or with .png),
        /// or null when the bundle has none.
        /// </summary>
        public static UIImage FromBundle(string name)
        {
            // Only a file named as given, or with .png added, directly under the resource path
            // counts here, unlike UIKit, which also finds images in asset catalogs and files with
            // @2x or @3x suffixes.
            var folder = NSBundle.MainBundle.ResourcePath;
            var found = new[] { name, name + ".png" }.Any(file => File.Exists(Path.Combine(folder, file)));
            return found ? new UIImage(name, UIImageRenderingMode.Automatic) : null;
        }

        public UIImage ImageWithRenderingMode(UIImageRenderingMode renderingMode) => new UIImage(Name, renderingMode);

        public override string Description => $"UIImage {Name}";
    }

    public struct UIEdgeInsets
    {
        public static readonly UIEdgeInsets Zero = default;

        public nfloat Top;
        public nfloat Left;
        public nfloat Bottom;
        public nfloat Right;

        public UIEdgeInsets(nfloat top, nfloat left, nfloat bottom, nfloat right)
        {
            Top = top;
            Left = left;
            Bottom = bottom;
            Right = right;
        }
    }

    public enum UITextAlignment
    {
        Left,
        Center,
        Right,
        Justified,
        Natural,
    }

    public enum UILineBreakMode
    {
        WordWrap,
        CharacterWrap,
        Clip,
        HeadTruncation,
        TailTruncation,
        MiddleTruncation,
    }

    /// <summary>The attributes of a run of text.</summary>
    public class UIStringAttributes
    {
        public UIColor ForegroundColor { get; set; }

        public UIColor BackgroundColor { get; set; }

        public UIFont Font { get; set; }

        public NSParagraphStyle ParagraphStyle { get; set; }

        public NSUnderlineStyle? UnderlineStyle { get; set; }
    }

    public static class UIStringAttributeKey
    {
        public static NSString ForegroundColor { get; } = new NSString("NSColor");
    }

    /// <summary>Drawing strings: their size comes from TextMetrics, and nothing is drawn.</summary>
    public static class UIStringDrawing
    {
        public static CGSize GetSizeUsingAttributes(this NSString str, UIStringAttributes attributes)
            => TextMetrics.Size(str, (attributes?.Font ?? UIFont.SystemFontOfSize(17)).PointSize);

        /// <summary>
        /// Both overloads draw nothing here, unlike UIKit, which renders the string with the given
        /// attributes.
        /// </summary>
        public static void DrawString(this NSString str, CGRect rect, UIStringAttributes attributes)
        {
        }

        public static void DrawString(this NSString str, CGPoint point, UIStringAttributes attributes)
        {
        }
    }

    public class UITextAttributes
    {
        public UIColor TextColor { get; set; }

        public UIFont Font { get; set; }
    }

    public enum UIControlState : ulong
    {
        Normal = 0,
        Highlighted = 1,
        Disabled = 2,
        Selected = 4,
    }

    public enum UIControlContentHorizontalAlignment
    {
        Center,
        Left,
        Right,
        Fill,
        Leading,
        Trailing,
    }

    public enum UIViewContentMode
    {
        ScaleToFill,
        ScaleAspectFit,
        ScaleAspectFill,
        Redraw,
        Center,
    }

    public enum UIStatusBarStyle
    {
        Default,
        LightContent,
        DarkContent = 3,
    }

    public enum UIUserInterfaceStyle
    {
        Unspecified,
        Light,
        Dark,
    }

    public enum UIBarMetrics
    {
        Default,
        Compact,
    }

    [Flags]
    public enum UIViewAnimationOptions : ulong
    {
        CurveEaseInOut = 0,
        CurveEaseIn = 1 << 16,
        CurveEaseOut = 2 << 16,
        CurveLinear = 3 << 16,
    }
}

namespace Foundation
{
    using UIKit;

    public class NSParagraphStyle : NSObject
    {
        public virtual UITextAlignment Alignment { get; set; }

        public virtual UILineBreakMode LineBreakMode { get; set; }
    }

    public class NSMutableParagraphStyle : NSParagraphStyle
    {
    }

    public enum NSUnderlineStyle
    {
        None = 0,
        Single = 1,
        Thick = 2,
        Double = 9,
    }

    public struct NSRange
    {
        public nint Location;
        public nint Length;

        public NSRange(nint start, nint len)
        {
            Location = start;
            Length = len;
        }
    }

    /// <summary>Text with attributes: keeps its string and the attributes given to each range.</summary>
    public class NSAttributedString : NSObject
    {
        public NSAttributedString(string str)
        {
            Value = str ?? string.Empty;
        }

        public NSAttributedString(NSAttributedString other) : this(other?.Value)
        {
            Runs.AddRange(other?.Runs ?? new List<(NSRange, UIStringAttributes)>());
        }

        public NSAttributedString(string str, UIStringAttributes attributes) : this(str)
        {
            Runs.Add((new NSRange(0, Value.Length), attributes));
        }

        /// <summary>
        /// Only the Core Text font's family name and size are kept, as a regular-weight UIFont;
        /// every other Core Text attribute is dropped, whereas Foundation keeps them all.
        /// </summary>
        public NSAttributedString(string str, CoreText.CTStringAttributes attributes)
            : this(str, new UIStringAttributes { Font = attributes.Font is null ? null : UIFont.FromName(attributes.Font.FamilyName, attributes.Font.Size) })
        {
        }

        public string Value { get; }

        public nint Length => Value.Length;

        /// <summary>Each range given attributes, in the order given; a later range wins where they overlap.</summary>
        public List<(NSRange Range, UIStringAttributes Attributes)> Runs { get; } = new();

        public override string Description => Value;
    }

    public class NSMutableAttributedString : NSAttributedString
    {
        public NSMutableAttributedString(string str) : base(str)
        {
        }

        public NSMutableAttributedString(string str, UIFont font = null, UIColor foregroundColor = null, NSUnderlineStyle underlineStyle = NSUnderlineStyle.None)
            : base(str, new UIStringAttributes { Font = font, ForegroundColor = foregroundColor, UnderlineStyle = underlineStyle })
        {
        }

        public void SetAttributes(UIStringAttributes attrs, NSRange range) => Runs.Add((range, attrs));

        public void AddAttribute(NSString attributeName, NSObject value, NSRange range)
        {
            // Only the foreground colour key takes effect here; any other attribute name is
            // ignored, whereas Foundation stores every attribute given for the range.
            if (attributeName.Equals(UIStringAttributeKey.ForegroundColor))
                Runs.Add((range, new UIStringAttributes { ForegroundColor = value as UIColor }));
        }
    }
}
