// Stand-in for Android.Graphics and Android.Graphics.Drawables (Mono.Android): colours, points and
// rectangles compute as on a device; a bitmap keeps its size, a paint its settings, a drawable its
// resource id, bounds and colour. Nothing is drawn: a canvas counts what it was asked to draw and
// keeps the texts drawn on it.
namespace Android.Graphics
{
    /// <summary>An ARGB colour, as an int on the Java side.</summary>
    public readonly struct Color : IEquatable<Color>
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public Color(int r, int g, int b, int a = 255)
        {
            _argb = (a << 24) | ((r & 0xff) << 16) | ((g & 0xff) << 8) | (b & 0xff);
        }

        public byte A => (byte)(_argb >> 24);

        public byte R => (byte)(_argb >> 16);

        public byte G => (byte)(_argb >> 8);

        public byte B => (byte)_argb;

        public int ToArgb() => _argb;

        public static Color Black => new(unchecked((int)0xFF000000));

        public static Color White => new(unchecked((int)0xFFFFFFFF));

        public static Color Blue => new(unchecked((int)0xFF0000FF));

        public static Color Red => new(unchecked((int)0xFFFF0000));

        public static Color Transparent => new(0);

        public static Color Gray => new(unchecked((int)0xFF888888));

        /// <summary>"#RRGGBB" or "#AARRGGBB"; anything else throws, as on a device.</summary>
        public static Color ParseColor(string colorString)
        {
            // Only the hex forms are read in this stub, while Android's parseColor also accepts
            // colour names such as "red" or "gray", which throw here.
            if (string.IsNullOrEmpty(colorString) || colorString[0] != '#' || (colorString.Length != 7 && colorString.Length != 9))
                throw new ArgumentException("Unknown color");
            var value = Convert.ToUInt32(colorString.Substring(1), 16);
            if (colorString.Length == 7)
                value |= 0xFF000000;
            return new Color(unchecked((int)value));
        }

        public static explicit operator int(Color color) => color._argb;

        public bool Equals(Color other) => _argb == other._argb;

        public override bool Equals(object obj) => obj is Color other && Equals(other);

        public override int GetHashCode() => _argb;

        public static bool operator ==(Color a, Color b) => a.Equals(b);

        public static bool operator !=(Color a, Color b) => !a.Equals(b);

        public override string ToString() => $"#{unchecked((uint)_argb):X8}";
    }

    public class Point : Java.Lang.Object
    {
        public Point()
        {
        }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }

        public int Y { get; set; }
    }

    public class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        public int Width() => Right - Left;

        public int Height() => Bottom - Top;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public class RectF : Java.Lang.Object
    {
        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Left { get; set; }

        public float Top { get; set; }

        public float Right { get; set; }

        public float Bottom { get; set; }

        public float Width() => Right - Left;

        public float Height() => Bottom - Top;

        public bool Contains(float x, float y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 0x1,
        UnderlineText = 0x8,
        StrikeThruText = 0x10,
    }

    /// <summary>
    /// Keeps its colour, text size, alignment, style, typeface and flags; measures text as if each
    /// character were half the text size wide, ascending 0.8 and descending 0.2 of the text size.
    /// </summary>
    public class Paint : Java.Lang.Object
    {
        public Paint()
        {
        }

        public Paint(PaintFlags flags)
        {
            Flags = flags;
        }

        public Paint(Paint paint)
        {
            Color = paint.Color;
            TextSize = paint.TextSize;
            TextAlign = paint.TextAlign;
            Flags = paint.Flags;
            PaintStyle = paint.PaintStyle;
            Typeface = paint.Typeface;
        }

        /// <summary>
        /// A new paint here has colour 0, which is fully transparent, while a new Android paint is
        /// opaque black.
        /// </summary>
        public Color Color { get; set; }

        public float TextSize { get; set; }

        public Align TextAlign { get; set; }

        public PaintFlags Flags { get; set; }

        public bool AntiAlias
        {
            get => Flags.HasFlag(PaintFlags.AntiAlias);
            set => Flags = value ? Flags | PaintFlags.AntiAlias : Flags & ~PaintFlags.AntiAlias;
        }

        public Style PaintStyle { get; private set; } = Style.Fill;

        public Typeface Typeface { get; private set; }

        public void SetStyle(Style style) => PaintStyle = style;

        public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;

        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize / 2;

        public FontMetrics GetFontMetrics() => new() { Ascent = -0.8f * TextSize, Descent = 0.2f * TextSize };

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            // Bounds here run from minus the text size down to 0 and are half the text size wide
            // per character, not the 0.8 and 0.2 used by GetFontMetrics, while Android measures
            // the glyphs actually drawn. For example, 4 characters at size 20 give left 0, top
            // -20, right 40, bottom 0.
            bounds.Set(0, (int)-TextSize, (int)((end - start) * TextSize / 2), 0);
        }

        public class FontMetrics : Java.Lang.Object
        {
            public float Ascent { get; set; }

            public float Descent { get; set; }
        }

        public sealed class Style : Java.Lang.Object
        {
            private Style()
            {
            }

            public static Style Fill { get; } = new();
        }

        public sealed class Align : Java.Lang.Object
        {
            private Align()
            {
            }

            public static Align Left { get; } = new();

            public static Align Center { get; } = new();

            public static Align Right { get; } = new();
        }
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
    }

    /// <summary>A font family in a style.</summary>
    public class Typeface : Java.Lang.Object
    {
        private Typeface(string family, TypefaceStyle style)
        {
            Family = family;
            Style = style;
        }

        public string Family { get; }

        public TypefaceStyle Style { get; }

        public static Typeface Default { get; } = new("sans-serif", TypefaceStyle.Normal);

        public static Typeface SansSerif { get; } = new("sans-serif", TypefaceStyle.Normal);

        public static Typeface Create(Typeface family, TypefaceStyle style) => new(family?.Family ?? Default.Family, style);
    }

    public class Shader : Java.Lang.Object
    {
        public enum TileMode
        {
            Clamp = 0,
            Repeat = 1,
            Mirror = 2,
        }
    }

    /// <summary>Nothing is drawn here; the canvas keeps its size and how many draw calls it took.</summary>
    public class Canvas : Java.Lang.Object
    {
        public Canvas()
        {
        }

        public Canvas(Bitmap bitmap)
        {
            Width = bitmap.Width;
            Height = bitmap.Height;
        }

        public int Width { get; }

        public int Height { get; }

        public int DrawCalls { get; private set; }

        /// <summary>Where the origin has been moved to by Translate.</summary>
        public float TranslationX { get; private set; }

        public float TranslationY { get; private set; }

        public void DrawRect(RectF rect, Paint paint) => DrawCalls++;

        public void DrawRect(float left, float top, float right, float bottom, Paint paint) => DrawCalls++;

        public void DrawCircle(float cx, float cy, float radius, Paint paint) => DrawCalls++;

        /// <summary>The texts drawn on it, in order.</summary>
        public List<string> Texts { get; } = new();

        public void DrawText(string text, float x, float y, Paint paint)
        {
            DrawCalls++;
            Texts.Add(text);
        }

        public void Translate(float dx, float dy)
        {
            TranslationX += dx;
            TranslationY += dy;
        }
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        private Bitmap(int width, int height, Config config)
        {
            Width = width;
            Height = height;
            BitmapConfig = config;
        }

        public int Width { get; }

        public int Height { get; }

        public Config BitmapConfig { get; }

        public bool IsRecycled { get; private set; }

        /// <summary>
        /// Any width and height are accepted here, even 0 or negative, while Android's createBitmap
        /// throws IllegalArgumentException when either is not above 0.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) => new(width, height, config);

        public void Recycle() => IsRecycled = true;

        /// <summary>How each pixel is stored.</summary>
        public sealed class Config : Java.Lang.Object
        {
            private Config(string name)
            {
                Name = name;
            }

            public static Config Argb8888 { get; } = new Config("ARGB_8888");

            public string Name { get; }

            public override string ToString() => Name;
        }
    }

    /// <summary>This host decodes no image formats, so decoding gives null, as on a device for data it can't read.</summary>
    public static class BitmapFactory
    {
        public static Task<Bitmap> DecodeResourceAsync(Android.Content.Res.Resources res, int id) => Task.FromResult<Bitmap>(null);

        public static Task<Bitmap> DecodeStreamAsync(Stream stream) => Task.FromResult<Bitmap>(null);

        public static Task<Bitmap> DecodeFileAsync(string pathName) => Task.FromResult<Bitmap>(null);
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
            Color = color;
            Mode = mode;
        }

        public Color Color { get; }

        public PorterDuff.Mode Mode { get; }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object
        {
            private Mode()
            {
            }

            public static Mode SrcIn { get; } = new();
        }
    }
}

namespace Android.Graphics.Drawables
{
    using Android.Graphics;

    /// <summary>A drawable of the app's resources: keeps the id it was loaded from and its bounds.</summary>
    public class Drawable : Java.Lang.Object
    {
        public int ResourceId { get; set; }

        /// <summary>
        /// Both sizes start at 0 in this stub, while Android's base Drawable reports -1 for a
        /// drawable without an intrinsic size.
        /// </summary>
        public int IntrinsicWidth { get; set; }

        public int IntrinsicHeight { get; set; }

        public Rect Bounds { get; } = new Rect();

        public void SetBounds(int left, int top, int right, int bottom) => Bounds.Set(left, top, right, bottom);

        /// <summary>
        /// Drawable is abstract on Android, with an abstract draw, while here it can be created
        /// directly and drawing does nothing.
        /// </summary>
        public virtual void Draw(Canvas canvas)
        {
        }

        public Drawable Mutate() => this;

        public ColorFilter ColorFilter { get; private set; }

        public void SetColorFilter(ColorFilter colorFilter) => ColorFilter = colorFilter;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public enum ShapeType
    {
        Rectangle = 0,
    }

    public class GradientDrawable : Drawable
    {
        public Color Color { get; private set; }

        public ShapeType Shape { get; private set; }

        public float CornerRadius { get; private set; }

        public void SetColor(int argb) => Color = new Color(argb);

        public void SetShape(ShapeType shape) => Shape = shape;

        public void SetCornerRadius(float radius) => CornerRadius = radius;
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable()
        {
        }

        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
            IntrinsicWidth = bitmap.Width;
            IntrinsicHeight = bitmap.Height;
        }

        /// <summary>A drawable of the bitmap; a null bitmap gives an empty drawable, as on a device.</summary>
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
            IntrinsicWidth = bitmap?.Width ?? 0;
            IntrinsicHeight = bitmap?.Height ?? 0;
        }

        public Bitmap Bitmap { get; }

        public bool AntiAlias { get; private set; }

        public bool FilterBitmap { get; private set; }

        public void SetAntiAlias(bool aa) => AntiAlias = aa;

        public void SetFilterBitmap(bool filter) => FilterBitmap = filter;

        public Shader.TileMode TileModeX { get; private set; }

        public Shader.TileMode TileModeY { get; private set; }

        public void SetTileModeXY(Shader.TileMode xmode, Shader.TileMode ymode)
        {
            TileModeX = xmode;
            TileModeY = ymode;
        }
    }
}
