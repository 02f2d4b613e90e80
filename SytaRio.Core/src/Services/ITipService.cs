namespace SytaRio.Core.Services;

using MvvmCross.ViewModels;

/// <summary>
/// Shows onboarding tips. SessionTips prevents repeating a tip within the session.
/// </summary>
public interface ITipService
{
    /// <summary>
    /// Gets the collection of tips that have already been presented or confirmed during this session.
    /// </summary>
    List<TipType> SessionTips { get; }

    /// <summary>
    /// Gets a dictionary mapping view model types to their corresponding tip handling logic.
    /// </summary>
    Dictionary<Type, Func<TipParameter, Task<TipHandlerResult>>> TipHandlers { get; }

    /// <summary>
    /// Shows a single tip.
    /// </summary>
    Task ShowTip(TipType tip);

    /// <summary>
    /// Runs the handler registered in TipHandlers for the given view model type.
    /// </summary>
    Task ShowTips(Type viewModelType);
}
