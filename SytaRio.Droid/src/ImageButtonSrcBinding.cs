/*
 * Binds an integer drawable resource id to an ImageButton's image, one way from the view model to
 * the view.
 */
using System;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;

namespace SytaRio.Droid.Binding
{
    /// <summary>
    /// Sets the button's image from a drawable resource id; 0 clears it.
    /// </summary>
    public class ImageButtonSrcBinding : MvxAndroidTargetBinding
    {
        public override Type TargetValueType => typeof(int);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public ImageButtonSrcBinding(ImageButton view) : base(view)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            var imageButton = (ImageButton)target;
            // Only a positive int sets an image. Any other value clears the image: a negative id,
            // a null, or a value that is not an int at all.
            if (value is int resId && resId > 0)
                imageButton.SetImageResource(resId);
            else
                imageButton.SetImageDrawable(null);
        }
    }
}
