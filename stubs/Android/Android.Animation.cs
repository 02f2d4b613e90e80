// Stand-in for Android.Animation (Mono.Android): no frames run here, so an animator that is
// started sets its property to the end value at once, as the animation would when it ends. A
// property named by text is the target's .NET property of that name; a view's scrollX and scrollY
// are set through its ScrollTo.
using Android.Runtime;

namespace Android.Animation
{
    public interface ITypeEvaluator : IJavaObject
    {
        Java.Lang.Object Evaluate(float fraction, Java.Lang.Object startValue, Java.Lang.Object endValue);
    }

    public interface ITimeInterpolator : IJavaObject
    {
    }

    public class ObjectAnimator : Java.Lang.Object
    {
        private readonly Action _setEndValue;

        private ObjectAnimator(Action setEndValue)
        {
            _setEndValue = setEndValue;
        }

        public long Duration { get; private set; }

        public long StartDelay { get; set; }

        public ITimeInterpolator Interpolator { get; private set; }

        public static ObjectAnimator OfObject(Java.Lang.Object target, Android.Util.Property property, ITypeEvaluator evaluator, params Java.Lang.Object[] values)
            => new(() =>
            {
                var start = values.Length > 1 ? values[0] : (Java.Lang.Object)property.Get(target);
                property.Set(target, evaluator.Evaluate(1f, start, values[^1]));
            });

        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values)
            => new(() => SetIntProperty(target, propertyName, values[^1]));

        private static void SetIntProperty(Java.Lang.Object target, string propertyName, int value)
        {
            if (target is Android.Views.View view && propertyName == "scrollX")
                view.ScrollTo(value, view.ScrollY);
            else if (target is Android.Views.View scrolled && propertyName == "scrollY")
                scrolled.ScrollTo(scrolled.ScrollX, value);
            else
                target.GetType().GetProperty(char.ToUpperInvariant(propertyName[0]) + propertyName[1..]).SetValue(target, value);
        }

        public ObjectAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public void SetInterpolator(ITimeInterpolator value) => Interpolator = value;

        public void Start() => _setEndValue();
    }
}
