// Stand-in for CoreAnimation (.NET for iOS): a layer keeps its shadow, and
// a transaction keeps its animation duration; nothing is animated, changes take effect at once.
using CoreGraphics;
using Foundation;

namespace CoreAnimation
{
    public class CALayer : NSObject
    {
        public virtual CGColor ShadowColor { get; set; }

        public virtual CGSize ShadowOffset { get; set; }

        public virtual float ShadowOpacity { get; set; }
    }

    public static class CATransaction
    {
        public static double AnimationDuration { get; set; }

        public static void Begin()
        {
        }

        public static void Commit()
        {
        }
    }
}
