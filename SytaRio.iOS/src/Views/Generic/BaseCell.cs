/*
 * Base table cell that ties its accessory, selection style, touch handling and separator inset to
 * a few flags. Setting a flag applies it to UIKit at once. PrepareForReuse puts most flags back to
 * their defaults, so a dequeued cell does not keep the previous row's look. Subclasses can change
 * how enabling and insets are applied by overriding SetEnabled and SetSeparatorInset.
 */
using System;

using UIKit;
using MvvmCross.Platforms.Ios.Binding.Views;

namespace SytaRio.iOS.Views.Generic
{
    public class BaseCell : MvxTableViewCell
    {
        //--Local Variables------
        bool _isEnabled = true;
        bool _hasSeparator = true;
        bool _isLast;

        //--Public Properties------
        public bool DisclosureIndicatorVisible
        {
            get { return Accessory == UITableViewCellAccessory.DisclosureIndicator; }
            set 
            { 
                // The indicator and the highlight go together: a row without the chevron also
                // shows no selection highlight.
                Accessory = !value ? UITableViewCellAccessory.None : UITableViewCellAccessory.DisclosureIndicator;
                SelectionStyle = !value ? UITableViewCellSelectionStyle.None : UITableViewCellSelectionStyle.Default;
            }
        }

        public virtual bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                // The field is stored first because subclass overrides of SetEnabled may read
                // IsEnabled.
                SetEnabled(_isEnabled);
            }
        }

        public bool HasSeparator
        {
            get { return _hasSeparator; }
            set
            {
                _hasSeparator = value;
                SetSeparatorInset();
            }
        }

        public bool IsLast
        {
            get { return _isLast; }
            set
            {
                _isLast = value;
                SetSeparatorInset();
            }
        }

        //--Constructors-----
        public BaseCell(IntPtr handle)
             : base(handle)
        {
        }

        //--Public Methods---
        public override void PrepareForReuse()
        {
            base.PrepareForReuse();

            // Each setter below pushes its value to UIKit again. HasSeparator is not reset here
            // and carries over to the next row that reuses the cell.
            DisclosureIndicatorVisible = false;
            IsEnabled = true;
            IsLast = false;
        }

        //--Private/Local Methods--
        protected virtual void SetEnabled(bool enabled)
        {
            UserInteractionEnabled = enabled;
        }

        protected virtual void SetSeparatorInset()
        {
            // With no separator, the left inset is nfloat.MaxValue, which pushes the line out of
            // view. The last row's line runs edge to edge. Other rows start at the left layout
            // margin, so a margin of 16 gives an inset of 16.
            SeparatorInset = !_hasSeparator ?
                new UIEdgeInsets(0, nfloat.MaxValue, 0, 0) : _isLast ?
                UIEdgeInsets.Zero : new UIEdgeInsets(0, LayoutMargins.Left, 0, 0);
        }
    }
}
