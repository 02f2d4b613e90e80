/*
 * Table cell that shows one PickerItem as a label, an info text and a check mark, loaded from the
 * PickerCell nib. The bindings are created once the cell has a data context. The check mark stays
 * in sync with the item's Selected flag in both directions.
 */
using System;

using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;

using SytaRio.Core.ViewModels.Generic;


namespace SytaRio.iOS.Views.Generic
{
    [Register("PickerCell")]
    public partial class PickerCell : BaseCell
    {
		//--Local Constants------
		public static readonly UINib Nib = UINib.FromName("PickerCell", NSBundle.MainBundle);
		/// <summary>
		/// The nib and the reuse key share one name and are used by the table source for both
		/// registration and dequeueing.
		/// </summary>
		public static readonly NSString Key = new NSString("PickerCell");
        public const string StringKey = "PickerCell";

        //--Public Properties------
        public bool IsChecked
        {
			// Checked means the check mark image is visible.
			get { return !CheckMarkImage.Hidden; }
			set { CheckMarkImage.Hidden = !value; }
        }

        public string Label
        {
			get { return LabelField.Text; }
			set { LabelField.Text = value; }
        }

        public string Info
        {
			get { return InfoField.Text; }
			set { InfoField.Text = value; }
        }

		//--Constructors-----
		public PickerCell (IntPtr handle)
			: base(handle)
		{
			// DelayBind runs Initialize when the cell first receives a data context, not in the
			// constructor.
			this.DelayBind(Initialize);
		}

        //--Private/Local Methods--
        private void Initialize()
        {
            var bindingSet = this.CreateBindingSet<PickerCell, PickerItem>();

            // Label and Info are copied once per data context. Only IsChecked is two-way.
            bindingSet.Bind(this)
                .For((v) => v.Label)
                .To((PickerItem vm) => vm.Value)
                .OneTime();

            bindingSet.Bind(this)
                .For((v) => v.Info)
                .To((PickerItem vm) => vm.Info)
                .OneTime();

            bindingSet.Bind(this)
                .For((v) => v.IsChecked)
                .To((PickerItem vm) => vm.Selected)
                .TwoWay();

			bindingSet.Apply();
        }
	}
}
