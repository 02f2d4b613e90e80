namespace SytaRio.Core.ViewModels.Items
{
    /// <summary>
    /// A journey that a third-party app plans; opening it hands it to that app instead of the map.
    /// </summary>
    public class ThirdPartyJourneyItemViewModel : JourneyItemViewModel
    {
        public ThirdPartyApp AppType { get; set; }
    }
}
