/*
 * Declares error reporting: setup, exception capture with optional string parameters, and tags.
 */
namespace SytaRio.Core.Services;

public interface ISentryService
{
    void InitSentry();

    void CaptureException(Exception exception, Dictionary<string, string>? parameters = null);

    void SetTag(string key, string value);
}
