// Stand-in for Android.Animation (Mono.Android): no frames run here, so an animator that is
// started sets its property to the end value at once, as the animation would when it ends.
using Android.Runtime;

namespace Android.Animation
{
    public interface ITypeEvaluator : IJavaObject
    {
        Java.Lang.Object Evaluate(float fraction, Java.Lang.Object startValue, Java.Lang.Object endValue);
    }

    public class ObjectAnimator : Java.Lang.Object
    {
        private readonly Java.Lang.Object _target;
        private readonly Android.Util.Property _property;
        private readonly ITypeEvaluator _evaluator;
        private readonly Java.Lang.Object[] _values;

        private ObjectAnimator(Java.Lang.Object target, Android.Util.Property property, ITypeEvaluator evaluator, Java.Lang.Object[] values)
        {
            _target = target;
            _property = property;
            _evaluator = evaluator;
            _values = values;
        }

        public long Duration { get; private set; }

        public static ObjectAnimator OfObject(Java.Lang.Object target, Android.Util.Property property, ITypeEvaluator evaluator, params Java.Lang.Object[] values) => new(target, property, evaluator, values);

        public ObjectAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public void Start()
        {
            var start = _values.Length > 1 ? _values[0] : (Java.Lang.Object)_property.Get(_target);
            _property.Set(_target, _evaluator.Evaluate(1f, start, _values[^1]));
        }
    }
}
