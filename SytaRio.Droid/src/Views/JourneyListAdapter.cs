/*
 * MvvmCross list adapter that renders every item with the listitem_journey layout, whatever
 * template id it is given. It reports two view types but returns type 1 for every position;
 * Android requires each returned type to be below ViewTypeCount, so 2 allows type 1. When the Java
 * peer is finalized, the bindings held by its binding context are cleared before the base
 * finalizer runs.
 */
using System;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Runtime;
using MvvmCross.Platforms.Android.Binding.Views;
using Android.Content;
using Android.Views;
using MvvmCross.Binding;


namespace SytaRio.Droid.Views
{
    public class JourneyListAdapter : MvxAdapter
    {
        public JourneyListAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        public JourneyListAdapter(Context context) : base(context)
        {
        }

        /// <summary>
        /// Used by the Xamarin runtime to wrap an existing Java object instead of creating a new
        /// one.
        /// </summary>
        public JourneyListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override int GetItemViewType(int position)
        {
            return 1;
        }

        public override int ViewTypeCount
        {
            get { return 2; }
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            // Replaces the template id passed in, so any item template set on the list is ignored.
            templateId = Resource.Layout.listitem_journey;
            
            return base.GetBindableView(convertView, dataContext, parent, templateId);
        }

        protected override void JavaFinalize()
        {
            // The binding context may be null at finalization, hence the check.
            if (BindingContext != null)
            {
                BindingContext.ClearAllBindings();
            }

            base.JavaFinalize();
        }
    }
}
