using System;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using SytaRio.Droid.Helpers;

namespace SytaRio.Droid.Binding
{
    /// <summary>
    /// Loads the image of a path ("res:name", a web address or a file) into the view; an image that
    /// can't be loaded leaves the view empty.
    /// </summary>
    public class ImagePathBinding : MvxAndroidTargetBinding
    {
        public override Type TargetValueType => typeof(string);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public ImagePathBinding(ImageView view) : base(view)
        {
        }

        protected override async void SetValueImpl(object target, object value)
        {
            var bitmap = await ImageHelper.LoadBitmap(value as string);
            ((ImageView)target).SetImageBitmap(bitmap);
        }
    }
}
