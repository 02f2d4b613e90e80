namespace SytaRio.Core.Services.Contracts;

/// <summary>
/// Tracks whether the permission flow has been completed.
/// </summary>
public interface IPermissionOrchestrator
{
    /// <summary>
    /// Gets a value indicating whether the permission flow has been completed.
    /// </summary>
    bool HasCompleted { get; }

    /// <summary>
    /// Marks the permission flow as completed.
    /// </summary>
    void MarkCompleted();

    /// <summary>
    /// Waits until the permission flow has been completed.
    /// </summary>
    Task WaitForCompletionAsync();
}
