// Stand-in for the MvvmCross Messenger plugin (MvvmCross.Plugin.Messenger): a publish/subscribe
// hub keyed by message type. Subscriptions are held until their token is unsubscribed or disposed.
namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
        }

        public object Sender { get; private set; }
    }

    public enum MvxReference
    {
        Weak,
        Strong
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _unsubscribe;

        public MvxSubscriptionToken(Guid id, Action unsubscribe)
        {
            Id = id;
            _unsubscribe = unsubscribe;
        }

        public Guid Id { get; }

        public void Dispose() => _unsubscribe?.Invoke();
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly object _lock = new();
        private readonly Dictionary<Type, Dictionary<Guid, Action<object>>> _subscriptions = new();

        /// <summary>
        /// The reference and tag arguments are ignored, so every subscription is held strongly
        /// until its token is disposed or unsubscribed; MvvmCross holds a Weak subscription only
        /// through a weak reference, so it can lapse once the subscriber is collected.
        /// </summary>
        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
            => Add<TMessage>(m => deliveryAction((TMessage)m));

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
            => Add<TMessage>(m =>
            {
                if (Mvx.IoCProvider.TryResolve<Base.IMvxMainThreadAsyncDispatcher>(out var dispatcher))
                {
                    dispatcher.ExecuteOnMainThreadAsync(() => deliveryAction((TMessage)m));
                }
                else
                {
                    deliveryAction((TMessage)m);
                }
            });

        private MvxSubscriptionToken Add<TMessage>(Action<object> action)
        {
            var id = Guid.NewGuid();
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var byId))
                {
                    _subscriptions[typeof(TMessage)] = byId = new Dictionary<Guid, Action<object>>();
                }

                byId[id] = action;
            }

            return new MvxSubscriptionToken(id, () => Remove(typeof(TMessage), id));
        }

        private void Remove(Type messageType, Guid id)
        {
            lock (_lock)
            {
                if (_subscriptions.TryGetValue(messageType, out var byId))
                {
                    byId.Remove(id);
                }
            }
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken) where TMessage : MvxMessage
        {
            if (subscriptionToken != null)
            {
                Remove(typeof(TMessage), subscriptionToken.Id);
            }
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage => Publish(message, typeof(TMessage));

        private void Publish(MvxMessage message, Type messageType)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            List<Action<object>> actions;
            lock (_lock)
            {
                actions = _subscriptions.TryGetValue(messageType, out var byId) ? byId.Values.ToList() : new List<Action<object>>();
            }

            foreach (var action in actions)
            {
                action(message);
            }
        }
    }
}
