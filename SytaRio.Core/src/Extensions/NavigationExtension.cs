/*
 * Adds MvvmCross navigation helpers that pass presentation hints as bundle entries: one entry asks
 * to skip the transition animation, another to clear the back stack. The non-generic
 * NavigateWithoutAnimation does the merging. The generic form and both NavigateAndClearStack
 * overloads route through it, or through the service's Navigate, and pick the overload by whether
 * a parameter is given.
 */
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SytaRio.Core.Extensions;

public static class NavigationExtension
{
    /// <summary>
    /// One shared bundle holding the clearBackStack entry, passed by every clear-stack navigation.
    /// </summary>
    public static readonly IMvxBundle ClearStackBundle = new MvxBundle(new Dictionary<string, string>
    {
        {
            "clearBackStack",
            "clearBackStack"
        }
    });

    public static async Task NavigateWithoutAnimation(this IMvxNavigationService navigationService, System.Type viewModelType, object parameter = null, IMvxBundle presentationBundle = null)
    {
        var noAnimationBundle = new Dictionary<string, string>
        {
            {
                "noAnimation",
                "noAnimation"
            }
        };

        if (presentationBundle is not null)
        {
            // Caller entries are copied over the noAnimation entry and overwrite it on a duplicate
            // key. Passing ClearStackBundle yields a bundle with both noAnimation and
            // clearBackStack.
            foreach (var presentationData in presentationBundle.Data)
            {
                noAnimationBundle[presentationData.Key] = presentationData.Value;
            }
        }

        var noAnimationPresentationBundle = new MvxBundle(noAnimationBundle);

        // A null parameter uses the parameterless overload, so view models without a parameter are
        // not handed null. The bundle is named, so it is not taken for a parameter.
        if (parameter is null)
        {
            await navigationService.Navigate(
                viewModelType,
                presentationBundle: noAnimationPresentationBundle);
        }
        else
        {
            await navigationService
                .Navigate<object>(
                viewModelType, parameter, noAnimationPresentationBundle);
        }
    }

    public static async Task NavigateWithoutAnimation<T>(this IMvxNavigationService navigationService, object parameter = null, IMvxBundle presentationBundle = null)
        where T : MvxViewModel
    {
        await navigationService.NavigateWithoutAnimation(typeof(T), parameter, presentationBundle);
    }

    public static async Task NavigateAndClearStack<T>(this IMvxNavigationService navigationService, bool animated = true)
        where T : MvxViewModel
    {
        // Without animation, the call goes through NavigateWithoutAnimation with no parameter, so
        // the merged bundle carries both hints.
        if (!animated)
        {
            await navigationService.NavigateWithoutAnimation<T>(null, ClearStackBundle);
            return;
        }

        // Animated navigation passes the bundle alone, through the generic overload without a
        // parameter.
        await navigationService.Navigate<T>(ClearStackBundle);
    }

    public static async Task NavigateAndClearStack<T>(this IMvxNavigationService navigationService, object parameter, bool animated = true)
        where T : MvxViewModel
    {
        if (!animated)
        {
            await navigationService.NavigateWithoutAnimation<T>(parameter, ClearStackBundle);
            return;
        }

        // Splits on null in the same way as NavigateWithoutAnimation.
        if (parameter is null)
        {
            await navigationService.Navigate<T>(ClearStackBundle);
        }
        else
        {
            // The type-based Navigate<object> is used because T names the view model, not the
            // parameter type.
            await navigationService.Navigate<object>(typeof(T), parameter, ClearStackBundle);
        }
    }
}
