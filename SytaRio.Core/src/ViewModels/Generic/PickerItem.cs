/*
 * Represents one selectable row in a picker. Key identifies the row, Value and Info carry text,
 * and only Selected raises change notifications, so bound views update when selection toggles.
 * Clone makes a shallow copy, which PickerViewModel uses to snapshot the initial selection.
 * FromEnum builds one item per enum member, keyed by the member's int value and marked selected
 * when that member is in a given set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.ViewModels;

namespace SytaRio.Core.ViewModels.Generic
{
    public class PickerItem : MvxNotifyPropertyChanged
    {
        private bool _selected;
        public object Key { get; set; }
        public string Value { get; set; }
        public string Info { get; set; }
        public bool Selected
        {
            get { return _selected; }
            set { SetProperty(ref _selected, value); }
        }

        public PickerItem() { }

        public PickerItem(object key, string value, bool selected = false)
        {
            Key = key;
            Value = value;
            Selected = selected;
        }

        public PickerItem Clone()
        {
            return new PickerItem
            {
                Key = Key,
                Value = Value,
                Info = Info,
                Selected = Selected
            };
        }
        
        public static List<PickerItem> FromEnum<T>(List<T> selectedValues)
            where T : struct, Enum
        {
            // Key holds the member unboxed to int, so a member with value 3 gets Key 3. A null
            // selectedValues list leaves every item unselected.
            return EnumExtensions.GetAllItems<T>()
                .Select(i => new PickerItem
                {
                    Key = (int)(object)i,
                    Value = i.GetStringValue(),
                    Selected = selectedValues != null && selectedValues.Contains(i)
                })
                .ToList();
        }
        
        public static List<PickerItem> FromEnum<T>(T? selectedValue)
            where T : struct, Enum
        {
            // A null selection becomes a null list, so no item is selected. Otherwise the single
            // value is wrapped in a one-element list.
            return FromEnum(selectedValue == null ? null : new List<T> { selectedValue.Value } );
        }        
    }
}
