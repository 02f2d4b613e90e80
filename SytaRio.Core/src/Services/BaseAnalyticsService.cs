/*
 * Analytics base whose timing tracker wraps the event and action names in a TimingTrackableHandle,
 * with TrackEventTime as its callback.
 */
namespace SytaRio.Core.Services
{
	using ALVETRA.Xamarin.Core.Services;
	using ALVETRA.Xamarin.Core.Services.Interfaces;

	public abstract class BaseAnalyticsService : AnalyticsService
	{
		public override ITrackable TrackEventTime(string eventName, string actionName)
		{
			return new TimingTrackableHandle(eventName, actionName, TrackEventTime);
		}
	}
}
