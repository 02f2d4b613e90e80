using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross.Navigation;
using SytaRio.Core.Common;
using SytaRio.Core.Services;
using SytaRio.Core.ViewModels;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class TipServiceTests
{
    private readonly ApiServer _server;

    public TipServiceTests(ApiServer server)
    {
        _server = server;
    }

    [Fact]
    public async Task ScreensTipsAreShownInOrderOnceThenNoMore()
    {
        var ioc = TestPlatform.Start(_server);
        var tips = ioc.Resolve<ITipService>();
        var shown = new List<TipType>();
        // As the screen's view does: it shows each tip on its own controls and says so once dismissed.
        tips.TipHandlers[typeof(TripPlannerViewModel)] = tip =>
        {
            shown.Add(tip.TipType);
            return Task.FromResult(TipHandlerResult.Shown);
        };

        await ioc.Resolve<IMvxNavigationService>().Navigate<object>(typeof(TripPlannerViewModel), new CallbackParameter());
        await TestPlatform.Until(() => shown.Count == 2);
        // The screen appears again.
        await tips.ShowTips(typeof(TripPlannerViewModel));

        Assert.Equal(new[] { TipType.TripPlannerViewAddress, TipType.TripPlannerViewTrips }, shown);
        Assert.Equal(shown, ioc.Resolve<ISettingsService<AppSettings>>().Settings.ShownTips);
    }
}
