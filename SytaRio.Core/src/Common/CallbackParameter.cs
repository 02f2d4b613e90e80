namespace SytaRio.Core.Common;

using MvvmCross.ViewModels;
using Newtonsoft.Json;

/// <summary>
/// Callback parameter for the showing view model.
/// |1| Default ShowViewModel has been called.
/// Pass OnCallback delegate as a parameter for be called if the showing ViewModel has been closed with Close or CloseAll methods.
/// |2| ShowViewModel has been called with the delegate.
/// </summary>
public class CallbackParameter
{
    /// <summary>
    /// Gets or sets the OnCallback delegate.
    /// </summary>
    [JsonIgnore]
    public Func<MvxViewModel, object, Task>? OnCallback { get; set; }
}
