/*
 * Supplies the rows of a dialog's string list, building each row from one layout resource and
 * putting the matching string into that layout's built-in text1 TextView. A row is inflated only
 * when Android offers no view to reuse, and the holder stored in the view's Tag saves a second
 * lookup when the view comes back.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace SytaRio.Droid
{
    public class MaterialDialogAdapter : ArrayAdapter
    {
        /// <summary>
        /// The same list handed to the base adapter; GetView indexes it by position, so its order
        /// sets the row order.
        /// </summary>
        private IList<string> _items;
        private int _itemLayoutResourceId;

        public MaterialDialogAdapter(Context context, int resource, IList<string> objects)
                : base(context, resource, (System.Collections.IList)objects)
        {
            _itemLayoutResourceId = resource;
            _items = objects;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;

            if (convertView == null)
            {
                var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
                convertView = inflater.Inflate(_itemLayoutResourceId, null);

                holder = new ViewHolder
                {
                    TextView = convertView.FindViewById<TextView>(Android.Resource.Id.Text1)
                };
                convertView.Tag = holder;
            }
            else
            {
                holder = (ViewHolder)convertView.Tag;
            }

            holder.TextView.Text = _items[position];

            return convertView;
        }

        /// <summary>
        /// Derives from Java.Lang.Object because View.Tag only holds Java objects.
        /// </summary>
        public class ViewHolder : Java.Lang.Object
        {
            public TextView TextView;
        }
    }
}
