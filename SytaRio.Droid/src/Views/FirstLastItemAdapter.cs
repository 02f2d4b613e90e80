/*
 * A list adapter that inflates a separate template for the last item. The view type selects
 * between ItemTemplateId and LastItemTemplateId, and bindings are cleared when the Java peer is
 * finalized.
 */
using Android.Content;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace SytaRio.Droid.Views
{
	public class FirstLastItemAdapter : MvxAdapter
	{
		public int ItemTemplateId { get; set; }
		public int LastItemTemplateId { get; set; }

		public FirstLastItemAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
		{
		}

		public override int GetItemViewType(int position)
		{
			// Type 1 marks the last row. For example, with Count 5 only position 4 gets type 1,
			// and with a single item that item counts as the last one.
			return position == Count - 1 ? 1 : 0;
		}

		public override int ViewTypeCount => 2;

		protected override View? GetBindableView(View? convertView, object? dataContext, ViewGroup? parent, int templateId)
		{
			var position = GetPosition(dataContext);
			// The templateId passed in by the base is ignored and replaced by the one chosen from
			// this item's position.
			var itemTemplateId = GetItemViewType(position) == 1 ? LastItemTemplateId : ItemTemplateId;

			return base.GetBindableView(convertView, dataContext, parent, itemTemplateId);
		}

		protected override void JavaFinalize()
		{
			if (BindingContext != null)
			{
				// Clears the bindings before the Java peer is released.
				BindingContext.ClearAllBindings();
			}

			base.JavaFinalize();
		}
	}
}
