// Stand-in for the alerts of UIKit (.NET for iOS): an alert or action sheet keeps its title, message
// and actions and is shown by presenting it; the host or a test taps an action (Tap), which
// dismisses the alert and runs the action's handler.
using Foundation;

namespace UIKit
{
    public enum UIAlertControllerStyle
    {
        ActionSheet,
        Alert,
    }

    public enum UIAlertActionStyle
    {
        Default,
        Cancel,
        Destructive,
    }

    public class UIAlertAction : NSObject
    {
        private readonly Action<UIAlertAction> _handler;

        private UIAlertAction(string title, UIAlertActionStyle style, Action<UIAlertAction> handler)
        {
            Title = title;
            Style = style;
            _handler = handler;
        }

        public string Title { get; }

        public UIAlertActionStyle Style { get; }

        public static UIAlertAction Create(string title, UIAlertActionStyle style, Action<UIAlertAction> handler) => new UIAlertAction(title, style, handler);

        internal void Run() => _handler?.Invoke(this);
    }

    public class UIAlertController : UIViewController
    {
        private readonly List<UIAlertAction> _actions = new();

        public static UIAlertController Create(string title, string message, UIAlertControllerStyle preferredStyle)
            => new UIAlertController { Title = title, Message = message, PreferredStyle = preferredStyle };

        public string Message { get; set; }

        public UIAlertControllerStyle PreferredStyle { get; private set; }

        public UIAlertAction[] Actions => _actions.ToArray();

        public UIAlertAction PreferredAction { get; set; }

        public void AddAction(UIAlertAction action) => _actions.Add(action);

        /// <summary>Done by the host or a test: the action is tapped; the alert is dismissed, then the action's handler runs.</summary>
        public void Tap(UIAlertAction action)
        {
            DismissViewController(true, null);
            action.Run();
        }
    }
}
