/*
 * Shows a choice dialog whose callback receives a button index and a flag, and closes it.
 */
namespace SytaRio.Core.Services;

public interface IPersistentDialogService
{
    Task Select(string message, string title, bool isCancel, Func<int, bool, Task> buttonClicked, params string[] buttons);

    Task CloseSelect();
}
