/*
 * Declares a click callback that receives the clicked view and its item position.
 */
using Android.Views;

namespace SytaRio.Droid
{
    public interface IOnItemClickListener
    {
        void OnClick(View view, int position);
    }
}
