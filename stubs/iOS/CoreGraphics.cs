// Stand-in for CoreGraphics (.NET for iOS): points, sizes and rectangles, colours and images as
// values, and a drawing context that takes the drawing calls and paints nothing.
namespace CoreGraphics
{
    public struct CGPoint
    {
        public CGPoint(nfloat x, nfloat y)
        {
            X = x;
            Y = y;
        }

        public CGPoint(double x, double y) : this((nfloat)x, (nfloat)y)
        {
        }

        public nfloat X { get; set; }

        public nfloat Y { get; set; }
    }

    public struct CGSize
    {
        public static readonly CGSize Empty = default;

        public CGSize(nfloat width, nfloat height)
        {
            Width = width;
            Height = height;
        }

        public CGSize(double width, double height) : this((nfloat)width, (nfloat)height)
        {
        }

        public nfloat Width { get; set; }

        public nfloat Height { get; set; }
    }

    public struct CGRect
    {
        public static readonly CGRect Empty = default;

        public CGRect(nfloat x, nfloat y, nfloat width, nfloat height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public CGRect(double x, double y, double width, double height) : this((nfloat)x, (nfloat)y, (nfloat)width, (nfloat)height)
        {
        }

        public CGRect(CGPoint location, CGSize size) : this(location.X, location.Y, size.Width, size.Height)
        {
        }

        public nfloat X { get; set; }

        public nfloat Y { get; set; }

        public nfloat Width { get; set; }

        public nfloat Height { get; set; }

        public CGPoint Location
        {
            get => new CGPoint(X, Y);
            set
            {
                X = value.X;
                Y = value.Y;
            }
        }

        public CGSize Size
        {
            get => new CGSize(Width, Height);
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }
    }
}

namespace CoreGraphics
{
    /// <summary>A colour's components, red, green, blue and alpha.</summary>
    public class CGColor : Foundation.NSObject
    {
        public CGColor(nfloat red, nfloat green, nfloat blue, nfloat alpha)
        {
            Components = new[] { red, green, blue, alpha };
        }

        public nfloat[] Components { get; }
    }

    public class CGImage : Foundation.NSObject
    {
    }

    /// <summary>A drawing context: takes the drawing calls and paints nothing.</summary>
    public class CGContext : Foundation.NSObject
    {
        public void SetFillColor(CGColor color)
        {
        }

        /// <summary>
        /// Paints nothing and keeps no fill colour from SetFillColor, unlike CoreGraphics, where
        /// this fills the rectangle with the context's current fill colour.
        /// </summary>
        public void FillRect(CGRect rect)
        {
        }

        /// <summary>
        /// Paints nothing here, unlike CoreGraphics, which fills the ellipse fitting the rectangle
        /// with the current fill colour.
        /// </summary>
        public void FillEllipseInRect(CGRect rect)
        {
        }
    }
}
