using System;
using MvvmCross.Presenters.Hints;

namespace SytaRio.iOS
{
    /// <summary>
    /// Asks the presenter to show the view model's screen, then to drop that many screens just
    /// below it from the navigation stack.
    /// </summary>
    public class RemoveViewModelFromBackStackHint : MvxPresentationHint
    {
        public RemoveViewModelFromBackStackHint(Type viewModelType, int removeBackStackCount)
        {
            ViewModelType = viewModelType;
            RemoveBackStackCount = removeBackStackCount;
        }

        public Type ViewModelType { get; }

        public int RemoveBackStackCount { get; }
    }
}
