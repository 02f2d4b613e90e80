/*
 * Common base for list item view models; adds nothing to BaseViewModel.
 */
using MvvmCross.ViewModels;
using MvvmCross.Commands;

namespace SytaRio.Core.ViewModels.Items
{
    public class BaseItemViewModel : BaseViewModel
    {
    }
}
