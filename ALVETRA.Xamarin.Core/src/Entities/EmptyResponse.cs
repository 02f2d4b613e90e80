/*
 * Memberless marker result type; BaseHttpDataProvider returns null for it.
 */
namespace ALVETRA.Xamarin.Core.Entities
{
    public class EmptyResponse
    {

    }
}
