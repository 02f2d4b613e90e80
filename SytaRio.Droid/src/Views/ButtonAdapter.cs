/*
 * A recycler adapter for a list of items that each use one template and contain a Material button.
 * A click on that button runs a given command, with the button's text as the parameter. Subclasses
 * can change the template choice and the parameter passed.
 */
using Android.Views;
using Android.Widget;
using Google.Android.Material.Button;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using System;
using System.Windows.Input;

namespace SytaRio.Droid.Views
{
	public class ButtonAdapter : MvxRecyclerAdapter
	{
		protected readonly int _itemTemplateId;
		protected readonly int _buttonId;
		protected ICommand _buttonClickCommand;

		public ButtonAdapter(IMvxAndroidBindingContext context, int itemTemplateId, int buttonId, ICommand buttonClickCommand) : base(context)
		{
			_itemTemplateId = itemTemplateId;
			_buttonId = buttonId;
			_buttonClickCommand = buttonClickCommand;
		}

		public override int GetItemViewType(int position)
		{
			// Every position reports the same template, so all rows share one view type.
			return _itemTemplateId;
		}

		protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
		{
			var view = base.InflateViewForHolder(parent, viewType, bindingContext);
			// The click handler is attached once per inflated view rather than on each bind, so
			// recycled rows don't stack handlers. Views without the button are returned unchanged.
			var button = view.FindViewById<MaterialButton>(_buttonId);
			if (button != null)
			{
				button.Click += ButtonClick;
			}

			return view;
		}

		protected virtual void ButtonClick(object sender, EventArgs e)
		{
			var button = sender as MaterialButton;
			// The button's current text, which may come from binding, is both checked with
			// CanExecute and passed as the command parameter.
			if (button != null && _buttonClickCommand != null && _buttonClickCommand.CanExecute(button.Text))
			{
				_buttonClickCommand.Execute(button.Text);
			}
		}
	}
}
