using System.Net;
using SytaRio.Core.Services;
using Xunit;

namespace SytaRio.Core.Tests;

/// <summary>
/// The transit API client and HttpService against the server stand-in on loopback.
/// </summary>
[Collection("Mvx")]
public class SytaRioApiServiceTests
{
    private readonly ISytaRioApiService _api;

    public SytaRioApiServiceTests(ApiServer server)
    {
        _api = TestPlatform.Start(server).Resolve<ISytaRioApiService>();
    }

    /// <summary>
    /// The client's error path, which no job test reaches: a server error reaches the caller as an
    /// HttpServiceException with its status and the device's connectivity.
    /// </summary>
    [Fact]
    public async Task ServerErrorReachesTheCallerWithItsStatus()
    {
        var ex = await Assert.ThrowsAsync<HttpServiceException>(() => _api.GetItinerary("no-such-itinerary"));

        Assert.Equal(HttpStatusCode.NotFound, ex.HttpStatusCode);
        Assert.Equal("Internet", ex.ConnectivityInfo["NetworkAccess"]);
    }
}
