/*
 * A button adapter for route info items that chooses a button template for direction items and a
 * label template for the others. A button click passes the button's Tag, rather than its text, to
 * the command.
 */
using Android.Views;
using Google.Android.Material.Button;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.Windows.Input;
using SytaRio.Core;
using View = Android.Views.View;

namespace SytaRio.Droid.Views
{
	public class RouteInfoItemAdapter : ButtonAdapter
	{
		private readonly int _labelTemplateId;

		public RouteInfoItemAdapter(IMvxAndroidBindingContext context, int labelTemplateId, int buttonTemplateId, int buttonId, ICommand buttonClickCommand)
			: base(context, buttonTemplateId, buttonId, buttonClickCommand)
		{
			_labelTemplateId = labelTemplateId;
		}

		public override int GetItemViewType(int position)
		{
			if (GetItem(position) is RouteInfoItem item)
			{
				// Direction items reuse the base template id, and all other items use the label
				// template. Any item that is not a RouteInfoItem gets view type 0.
				return item.IsDirection ? _itemTemplateId : _labelTemplateId;
			}

			return 0;
		}

		protected override void ButtonClick(object sender, EventArgs e)
		{
			var button = sender as MaterialButton;
			// Tag must be set on the button, for example by binding, or the command receives null.
			if (button != null && _buttonClickCommand != null && _buttonClickCommand.CanExecute(button.Tag))
			{
				_buttonClickCommand.Execute(button.Tag);
			}
		}
	}
}
