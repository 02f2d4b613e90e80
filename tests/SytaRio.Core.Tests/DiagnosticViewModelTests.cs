using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross.Navigation;
using SytaRio.Core.ViewModels;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class DiagnosticViewModelTests
{
    private readonly ApiServer _server;

    public DiagnosticViewModelTests(ApiServer server)
    {
        _server = server;
    }

    /// <summary>
    /// The diagnostic screen's rules on the day's log, which the menu's job test (the log as the app
    /// writes it) doesn't reach: newest first, a line that is not JSON skipped, filtered by type.
    /// </summary>
    [Fact]
    public async Task TodaysLogIsListedNewestFirstAndFilteredByTypeSkippingBadLines()
    {
        var ioc = TestPlatform.Start(_server);
        var log = string.Join("\n",
            """{"Level":2,"Timestamp":"2026-01-01T08:00:00Z","Properties":{"Type":"Authentication","Event":"Started"}}""",
            "not json",
            """{"Level":4,"Timestamp":"2026-01-01T09:00:00Z","Properties":{"Type":"Error","Report":"Timeout"}}""");
        using (var text = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(log)))
        {
            ioc.Resolve<IFileService>().SaveFile($"info-log{DateTime.Today:yyyyMMdd}", text);
        }

        await ioc.Resolve<IMvxNavigationService>().Navigate<DiagnosticViewModel>();
        var diagnostic = Assert.IsType<DiagnosticViewModel>(TestPlatform.Presenter.Stack[^1]);
        await TestPlatform.Until(() => diagnostic.FilteredLog != null);

        Assert.Equal(new[] { "Error", "Authentication" }, diagnostic.FilteredLog.Select(l => l.PrimaryInfo));
        await diagnostic.FilterCommand.ExecuteAsync(LocalLogType.Authentication.GetStringValue());
        Assert.Equal("Started", Assert.Single(diagnostic.FilteredLog).SecondaryInfo);

        // With no log file for today a reload ends early, and the screen is still told it is done.
        ioc.Resolve<IFileService>().DeleteFile($"info-log{DateTime.Today:yyyyMMdd}");
        bool? loading = null;
        diagnostic.PropertyChanged += (_, e) => loading = e.PropertyName == nameof(diagnostic.IsLoading) ? diagnostic.IsLoading : loading;
        await diagnostic.LoadCommand.ExecuteAsync();
        Assert.False(loading);
    }

    /// <summary>
    /// The file service that the log is read through keeps what it saves byte for byte, as an image
    /// must be kept.
    /// </summary>
    [Fact]
    public void SavedFileKeepsItsBytes()
    {
        var ioc = TestPlatform.Start(_server);
        byte[] image = [0x89, 0x50, 0x4E, 0x47, 0xFF, 0x00, 0xC3];
        using (var source = new MemoryStream(image))
        {
            ioc.Resolve<IFileService>().SaveFile("image.png", source);
        }

        using var saved = new MemoryStream();
        using (var file = ioc.Resolve<IFileService>().OpenRead("image.png"))
        {
            file.CopyTo(saved);
        }
        Assert.Equal(image, saved.ToArray());
    }
}
