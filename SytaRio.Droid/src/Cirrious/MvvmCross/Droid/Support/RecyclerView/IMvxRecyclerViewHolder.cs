/*
 * Contract for a bindable view holder: a data context plus window attach and detach callbacks.
 */
using Cirrious.MvvmCross.Binding.BindingContext;

namespace Cirrious.MvvmCross.Droid.Support.RecyclerView
{
    public interface IMvxRecyclerViewHolder : IMvxBindingContextOwner
    {
        object DataContext { get; set; }
    
        void OnAttachedToWindow();
        void OnDetachedFromWindow();
    }
}
