/*
 * Declares one asynchronous call that checks for an app update.
 */
namespace SytaRio.Core.Services;

public interface IUpdateService
{
    Task CheckForUpdate();
}
