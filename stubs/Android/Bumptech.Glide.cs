// Stand-in for Glide (Bumptech.Glide), which no registry here serves: a load into an image view
// sets the view's drawable to the resource loaded; nothing is decoded or animated.
using Android.Content;
using Android.Widget;

namespace Bumptech.Glide
{
    public static class Glide
    {
        public static RequestManager With(Context context) => new(context);

        public static RequestManager With(AndroidX.Fragment.App.Fragment fragment) => new(fragment.Context);
    }

    public class RequestManager : Java.Lang.Object
    {
        private readonly Context _context;

        internal RequestManager(Context context)
        {
            _context = context;
        }

        public RequestBuilder AsGif() => new(_context);

        public RequestBuilder Load(int resourceId) => new RequestBuilder(_context).Load(resourceId);
    }

    public class RequestBuilder : Java.Lang.Object
    {
        private readonly Context _context;
        private int _resourceId;

        internal RequestBuilder(Context context)
        {
            _context = context;
        }

        public RequestBuilder Load(int resourceId)
        {
            _resourceId = resourceId;
            return this;
        }

        public void Into(ImageView view) => view.SetImageDrawable(_context.Resources.GetDrawable(_resourceId, _context.Theme));
    }
}
