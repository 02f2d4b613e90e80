/*
 * Declares what a recycler adapter exposes for binding: an item source, a template id, lookup of
 * an item by position, and click commands.
 */
using System.Collections;
using System.Windows.Input;
using Cirrious.MvvmCross.Binding.Attributes;

namespace Cirrious.MvvmCross.Droid.Support.RecyclerView
{
    public interface IMvxRecyclerAdapter
    {
        [MvxSetToNullAfterBinding]
        IEnumerable ItemsSource { get; set; }

        int ItemTemplateId { get; set; }

        object GetItem(int position);

        ICommand ItemClick { get; set; }
        ICommand ItemLongClick { get; set; }
    }
}
