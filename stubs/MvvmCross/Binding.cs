// Stand-in for MvvmCross.Binding, the platform-neutral part of the data binding engine: a binding
// follows a path of properties on the data context (re-reading it when a step raises
// PropertyChanged), converts the value and sets it on a target binding; a two-way binding writes
// the target's changes back. Target bindings come from the registered factories, else from the
// target's property or event of that name (an event runs the bound command). Binding sets and
// the "Target Path, Converter=Name, ConverterParameter=Value" text both describe bindings; a path
// may also be Tibet's Format('{0};{1}', PathA, PathB).
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using Microsoft.Extensions.Logging;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Parse.Binding;
using MvvmCross.Converters;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource
    }

    public interface IMvxUpdateableBinding : IDisposable
    {
        object DataContext { get; set; }
    }

    /// <summary>
    /// The binding services a setup registers; where none is registered (a view bound outside a
    /// setup), a plain one is made and registered.
    /// </summary>
    public static class MvxBindingSingletonCache
    {
        private static T Get<T>(Func<T> create) where T : class
        {
            if (Mvx.IoCProvider.TryResolve<T>(out var found))
            {
                return found;
            }

            var made = create();
            Mvx.IoCProvider.RegisterSingleton(made);
            return made;
        }

        public static IMvxValueConverterLookup ValueConverterLookup => Get<IMvxValueConverterLookup>(() => new MvxValueConverterRegistry());

        public static IMvxTargetBindingFactory TargetBindingFactory => Get<IMvxTargetBindingFactory>(() => new MvxTargetBindingFactoryRegistry());

        public static IMvxBindingNameLookup DefaultBindingNameLookup => Get<IMvxBindingNameLookup>(() => new MvxBindingNameRegistry());

        public static IMvxBindingDescriptionParser BindingDescriptionParser => Get<IMvxBindingDescriptionParser>(() => new MvxBindingDescriptionParser());

        /// <summary>The converter of that name; a name with none is warned of.</summary>
        internal static IMvxValueConverter FindConverter(string converterName)
        {
            var converter = ValueConverterLookup.Find(converterName);
            if (converter == null)
            {
                Warn(null, "Could not find named converter {0}", converterName);
            }

            return converter;
        }

        internal static void Warn(Exception exception, string message, params object[] args)
        {
            if (Mvx.IoCProvider.TryResolve<ILoggerFactory>(out var factory))
            {
                factory.CreateLogger("MvxBind").LogWarning(exception, message, args);
            }
        }
    }

    public static class MvxBindingValueExtensions
    {
        /// <summary>
        /// Turns a value into one the target type takes: null into the default of a value type, a
        /// number or text into the target's number, enum or text, a value the target type converts
        /// implicitly into it.
        /// </summary>
        public static object MakeSafeValue(this Type targetType, object value)
        {
            if (targetType == null || targetType == typeof(object))
            {
                return value;
            }

            var underlying = Nullable.GetUnderlyingType(targetType);
            if (value == null)
            {
                return targetType.IsValueType && underlying == null ? Activator.CreateInstance(targetType) : null;
            }

            var type = underlying ?? targetType;
            if (type.IsInstanceOfType(value))
            {
                return value;
            }

            if (type == typeof(string))
            {
                return value.ToString();
            }

            var implicitConversion = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == type && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (implicitConversion != null)
            {
                return implicitConversion.Invoke(null, new[] { value });
            }

            try
            {
                if (type.IsEnum)
                {
                    return value is string text ? Enum.Parse(type, text, true) : Enum.ToObject(type, value);
                }

                return value is IConvertible ? System.Convert.ChangeType(value, type, CultureInfo.CurrentUICulture) : value;
            }
            catch (Exception)
            {
                return value;
            }
        }
    }

    internal static class MvxTypeExtensions
    {
        /// <summary>The type, its base types nearest first, then its interfaces: the order a registry looks a type up in.</summary>
        public static IEnumerable<Type> SelfBasesAndInterfaces(this Type type)
        {
            for (var current = type; current != null; current = current.BaseType)
            {
                yield return current;
            }

            foreach (var implemented in type.GetInterfaces())
            {
                yield return implemented;
            }
        }
    }
}

namespace MvvmCross.Binding.Extensions
{
    /// <summary>Counts and indexes an untyped list, such as a source's ItemsSource.</summary>
    public static class MvxEnumerableExtensions
    {
        public static int Count(this System.Collections.IEnumerable items) => items == null ? 0 : Enumerable.Count(items.Cast<object>());

        public static object ElementAt(this System.Collections.IEnumerable items, int index)
            => items is System.Collections.IList list ? list[index] : Enumerable.ElementAt(items.Cast<object>(), index);
    }

    /// <summary>Keeps the items of a list, table or collection and says when they are replaced or their contents change.</summary>
    public sealed class MvxItemsSourceHolder
    {
        private readonly Action _changed;
        private System.Collections.IEnumerable _items;

        public MvxItemsSourceHolder(Action changed)
        {
            _changed = changed;
        }

        public System.Collections.IEnumerable Items
        {
            get => _items;
            set
            {
                if (_items is INotifyCollectionChanged oldCollection)
                {
                    oldCollection.CollectionChanged -= OnCollectionChanged;
                }

                _items = value;
                if (_items is INotifyCollectionChanged newCollection)
                {
                    newCollection.CollectionChanged += OnCollectionChanged;
                }

                _changed();
            }
        }

        /// <summary>The item at the index, or null past the end.</summary>
        public object ItemAt(int index) => _items != null && index >= 0 && index < _items.Count() ? _items.ElementAt(index) : null;

        /// <summary>The cell made for the item, with the item as its data context.</summary>
        public static TCell Bound<TCell>(TCell cell, object item)
        {
            if (cell is Base.IMvxDataConsumer consumer)
            {
                consumer.DataContext = item;
            }

            return cell;
        }

        /// <summary>Runs the selection command with the tapped item, if it can.</summary>
        public static void Select(ICommand command, object item)
        {
            if (command?.CanExecute(item) == true)
            {
                command.Execute(item);
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => _changed();
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value) { Value = value; }
        public object Value { get; }
    }

    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetValueType { get; }
        MvxBindingMode DefaultMode { get; }
        void SetValue(object value);
        void SubscribeToEvents();
        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
    }

    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        protected MvxTargetBinding(object target) { Target = target; }

        protected object Target { get; private set; }

        public abstract Type TargetValueType { get; }

        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public abstract void SetValue(object value);

        public virtual void SubscribeToEvents() { }

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        protected virtual void FireValueChanged(object newValue) => ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                Target = null;
            }
        }
    }

    public abstract class MvxTargetBinding<TTarget, TValue> : MvxTargetBinding where TTarget : class
    {
        protected MvxTargetBinding(TTarget target) : base(target) { }

        protected new TTarget Target => base.Target as TTarget;

        public override Type TargetValueType => typeof(TValue);

        public override void SetValue(object value) => SetValue((TValue)typeof(TValue).MakeSafeValue(value));

        protected abstract void SetValue(TValue value);
    }

    /// <summary>
    /// Sets the value on the target after making it safe for the target's type; nothing is set once
    /// the target is gone.
    /// </summary>
    public abstract class MvxConvertingTargetBinding : MvxTargetBinding
    {
        protected MvxConvertingTargetBinding(object target) : base(target) { }

        public override void SetValue(object value)
        {
            var target = Target;
            if (target == null)
            {
                return;
            }

            SetValueImpl(target, MakeSafeValue(value));
        }

        protected virtual object MakeSafeValue(object value) => TargetValueType.MakeSafeValue(value);

        protected abstract void SetValueImpl(object target, object value);
    }

    /// <summary>
    /// Binds a property of the target by reflection; where the target has an event named after the
    /// property with "Changed", its changes flow back.
    /// </summary>
    public class MvxPropertyInfoTargetBinding : MvxConvertingTargetBinding
    {
        private readonly EventInfo _changedEvent;
        private Delegate _changedHandler;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo) : base(target)
        {
            TargetPropertyInfo = targetPropertyInfo;
            _changedEvent = target?.GetType().GetEvent(targetPropertyInfo.Name + "Changed");
        }

        public PropertyInfo TargetPropertyInfo { get; }

        public override Type TargetValueType => TargetPropertyInfo.PropertyType;

        public override MvxBindingMode DefaultMode => _changedEvent != null ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        public override void SubscribeToEvents()
        {
            if (_changedEvent != null && Target != null && _changedHandler == null)
            {
                _changedHandler = MvxEventDelegate.Create(_changedEvent.EventHandlerType, () => FireValueChanged(TargetPropertyInfo.GetValue(Target)));
                _changedEvent.AddEventHandler(Target, _changedHandler);
            }
        }

        protected override void SetValueImpl(object target, object value)
        {
            if (TargetPropertyInfo.CanWrite)
            {
                TargetPropertyInfo.SetValue(target, value);
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _changedHandler != null && Target != null)
            {
                _changedEvent.RemoveEventHandler(Target, _changedHandler);
                _changedHandler = null;
            }

            base.Dispose(isDisposing);
        }
    }

    public class MvxPropertyInfoTargetBinding<TView> : MvxPropertyInfoTargetBinding where TView : class
    {
        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo) : base(target, targetPropertyInfo) { }

        protected TView View => Target as TView;
    }

    /// <summary>
    /// Binds a command to an event of the target: when the event is raised the command runs, if it
    /// can.
    /// </summary>
    public class MvxEventHandlerEventInfoTargetBinding : MvxTargetBinding
    {
        private readonly EventInfo _eventInfo;
        private readonly Delegate _handler;
        private ICommand _command;

        public MvxEventHandlerEventInfoTargetBinding(object target, EventInfo targetEventInfo) : base(target)
        {
            _eventInfo = targetEventInfo;
            _handler = MvxEventDelegate.Create(targetEventInfo.EventHandlerType, Raised);
            _eventInfo.AddEventHandler(target, _handler);
        }

        public override Type TargetValueType => typeof(ICommand);

        public override void SetValue(object value) => _command = value as ICommand;

        private void Raised()
        {
            if (_command?.CanExecute(null) == true)
            {
                _command.Execute(null);
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && Target != null)
            {
                _eventInfo.RemoveEventHandler(Target, _handler);
            }

            base.Dispose(isDisposing);
        }
    }

    internal static class MvxEventDelegate
    {
        /// <summary>
        /// A handler of the event's own delegate type that ignores its arguments and runs the action.
        /// </summary>
        public static Delegate Create(Type handlerType, Action action)
        {
            var parameters = handlerType.GetMethod("Invoke")!.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            return Expression.Lambda(handlerType, Expression.Invoke(Expression.Constant(action)), parameters).Compile();
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactory
    {
        IMvxTargetBinding CreateBinding(object target, string targetName);
    }

    public class MvxTypeAndNamePair
    {
        public MvxTypeAndNamePair(Type type, string name)
        {
            Type = type;
            Name = name;
        }

        public Type Type { get; }
        public string Name { get; }
    }

    public interface IMvxPluginTargetBindingFactory : IMvxTargetBindingFactory
    {
        IEnumerable<MvxTypeAndNamePair> SupportedTypes { get; }
    }

    public interface IMvxTargetBindingFactoryRegistry : IMvxTargetBindingFactory
    {
        void AddOrOverwrite(Type type, string name, IMvxPluginTargetBindingFactory factory);
        void AddOrOverwrite(IMvxPluginTargetBindingFactory factory);
    }

    public class MvxCustomBindingFactory<TTarget> : IMvxPluginTargetBindingFactory where TTarget : class
    {
        private readonly string _targetName;
        private readonly Func<TTarget, IMvxTargetBinding> _creator;

        public MvxCustomBindingFactory(string targetName, Func<TTarget, IMvxTargetBinding> creator)
        {
            _targetName = targetName;
            _creator = creator;
        }

        public IEnumerable<MvxTypeAndNamePair> SupportedTypes => new[] { new MvxTypeAndNamePair(typeof(TTarget), _targetName) };

        public IMvxTargetBinding CreateBinding(object target, string targetName) => target is TTarget typed ? _creator(typed) : null;
    }

    public class MvxSimplePropertyInfoTargetBindingFactory : IMvxPluginTargetBindingFactory
    {
        private readonly Type _bindingType;
        private readonly Type _targetType;
        private readonly string _targetName;

        public MvxSimplePropertyInfoTargetBindingFactory(Type bindingType, Type targetType, string targetName)
        {
            _bindingType = bindingType;
            _targetType = targetType;
            _targetName = targetName;
        }

        public IEnumerable<MvxTypeAndNamePair> SupportedTypes => new[] { new MvxTypeAndNamePair(_targetType, _targetName) };

        public IMvxTargetBinding CreateBinding(object target, string targetName)
        {
            var property = target.GetType().GetProperty(targetName, BindingFlags.Public | BindingFlags.Instance);
            return property == null ? null : (IMvxTargetBinding)Activator.CreateInstance(_bindingType, target, property);
        }
    }

    /// <summary>
    /// A registered factory for the target's type, or the nearest of its base types and interfaces,
    /// wins; else the target's property of that name is bound, else its event.
    /// </summary>
    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly Dictionary<(Type, string), IMvxPluginTargetBindingFactory> _factories = new();

        public void AddOrOverwrite(Type type, string name, IMvxPluginTargetBindingFactory factory) => _factories[(type, name)] = factory;

        public void AddOrOverwrite(IMvxPluginTargetBindingFactory factory)
        {
            foreach (var pair in factory.SupportedTypes)
            {
                AddOrOverwrite(pair.Type, pair.Name, factory);
            }
        }

        public virtual IMvxTargetBinding CreateBinding(object target, string targetName)
        {
            if (target == null)
            {
                return null;
            }

            var factory = target.GetType().SelfBasesAndInterfaces().Select(type => _factories.GetValueOrDefault((type, targetName))).FirstOrDefault(f => f != null);
            if (factory != null)
            {
                return factory.CreateBinding(target, targetName);
            }

            var property = target.GetType().GetProperty(targetName, BindingFlags.Public | BindingFlags.Instance);
            if (property != null)
            {
                return new MvxPropertyInfoTargetBinding(target, property);
            }

            var eventInfo = target.GetType().GetEvent(targetName, BindingFlags.Public | BindingFlags.Instance);
            return eventInfo != null ? new MvxEventHandlerEventInfoTargetBinding(target, eventInfo) : null;
        }
    }

    public static class MvxTargetBindingFactoryRegistryExtensions
    {
        public static void RegisterCustomBindingFactory<TView>(this IMvxTargetBindingFactoryRegistry registry, string customName, Func<TView, IMvxTargetBinding> creator)
            where TView : class
            => registry.AddOrOverwrite(typeof(TView), customName, new MvxCustomBindingFactory<TView>(customName, creator));

        public static void RegisterPropertyInfoBindingFactory(this IMvxTargetBindingFactoryRegistry registry, Type bindingType, Type targetType, string targetName)
            => registry.AddOrOverwrite(targetType, targetName, new MvxSimplePropertyInfoTargetBindingFactory(bindingType, targetType, targetName));
    }
}

namespace MvvmCross.Binding.Binders
{
    public interface IMvxBindingNameLookup
    {
        string DefaultFor(Type type);
    }

    public interface IMvxBindingNameRegistry
    {
        void AddOrOverwrite(Type type, string name);
    }

    /// <summary>
    /// The property a binding without a target name sets, by the nearest registered type.
    /// </summary>
    public class MvxBindingNameRegistry : IMvxBindingNameLookup, IMvxBindingNameRegistry
    {
        private readonly Dictionary<Type, string> _names = new();

        public void AddOrOverwrite(Type type, string name) => _names[type] = name;

        public string DefaultFor(Type type) => type.SelfBasesAndInterfaces().Select(t => _names.GetValueOrDefault(t)).FirstOrDefault(n => n != null);
    }
}

namespace MvvmCross.Converters
{
    public interface IMvxValueConverterLookup
    {
        IMvxValueConverter Find(string converterName);
    }

    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string name, IMvxValueConverter converter);
    }

    public class MvxValueConverterRegistry : IMvxValueConverterLookup, IMvxValueConverterRegistry
    {
        private readonly Dictionary<string, IMvxValueConverter> _converters = new();

        public void AddOrOverwrite(string name, IMvxValueConverter converter) => _converters[name] = converter;

        public IMvxValueConverter Find(string converterName)
            => converterName != null && _converters.TryGetValue(converterName, out var converter) ? converter : null;
    }

    /// <summary>
    /// Registers converters by name: a class named "XValueConverter" or "XConverter" as "X", and the
    /// static converter fields and properties of a holder type by their names, shortened the same way.
    /// </summary>
    public class MvxValueConverterRegistryFiller
    {
        private readonly IMvxValueConverterRegistry _registry;

        public MvxValueConverterRegistryFiller(IMvxValueConverterRegistry registry) { _registry = registry; }

        public static string FindName(string name)
        {
            foreach (var suffix in new[] { "ValueConverter", "Converter" })
            {
                if (name.EndsWith(suffix, StringComparison.Ordinal) && name.Length > suffix.Length)
                {
                    return name[..^suffix.Length];
                }
            }

            return name;
        }

        public void FillFrom(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(IMvxValueConverter).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null))
            {
                _registry.AddOrOverwrite(FindName(type.Name), (IMvxValueConverter)Activator.CreateInstance(type));
            }
        }

        public void FillFrom(Type holder)
        {
            foreach (var field in holder.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => typeof(IMvxValueConverter).IsAssignableFrom(f.FieldType)))
            {
                _registry.AddOrOverwrite(FindName(field.Name), (IMvxValueConverter)field.GetValue(null));
            }

            foreach (var property in holder.GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => typeof(IMvxValueConverter).IsAssignableFrom(p.PropertyType)))
            {
                _registry.AddOrOverwrite(FindName(property.Name), (IMvxValueConverter)property.GetValue(null));
            }
        }
    }
}

namespace MvvmCross.Binding.Bindings
{
    public class MvxSourceStepDescription
    {
        public string SourcePropertyPath { get; set; }
        public IMvxValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object FallbackValue { get; set; }
    }

    public class MvxBindingDescription
    {
        public string TargetName { get; set; }
        public MvxSourceStepDescription Source { get; set; } = new();
        public MvxBindingMode Mode { get; set; }
    }

    public class MvxBindingRequest
    {
        public MvxBindingRequest(object source, object target, MvxBindingDescription description)
        {
            Source = source;
            Target = target;
            Description = description;
        }

        public object Source { get; }
        public object Target { get; }
        public MvxBindingDescription Description { get; }
    }

    /// <summary>
    /// Follows a path such as "Trip.Legs[0].Name" from a data context, and says when any step of it
    /// changes; a quoted path such as 'Settings' is that text itself.
    /// </summary>
    public sealed class MvxSourcePath : IDisposable
    {
        private static readonly System.Text.RegularExpressions.Regex FormatSource = new(@"^\s*Format\(\s*'([^']*)'\s*,(.*)\)\s*$");
        private readonly string[] _steps;
        private readonly string _literal;
        private readonly List<Action> _unsubscribe = new();
        private readonly string _format;
        private readonly MvxSourcePath[] _formatted = Array.Empty<MvxSourcePath>();
        private object _root;

        /// <summary>A path of properties, or Format('{0};{1}', PathA, PathB): the paths' values formatted by string.Format.</summary>
        public MvxSourcePath(string path)
        {
            var trimmed = path?.Trim() ?? string.Empty;
            if (trimmed.Length >= 2 && (trimmed[0] == '\'' || trimmed[0] == '"') && trimmed[^1] == trimmed[0])
            {
                _literal = trimmed[1..^1];
                _steps = Array.Empty<string>();
                return;
            }

            var format = FormatSource.Match(path ?? string.Empty);
            if (format.Success)
            {
                _format = format.Groups[1].Value;
                _formatted = format.Groups[2].Value.Split(',').Select(p => new MvxSourcePath(p)).ToArray();
                Array.ForEach(_formatted, p => p.Changed += (_, e) => Changed?.Invoke(this, e));
            }

            _steps = format.Success || string.IsNullOrWhiteSpace(path) || path.Trim() == "."
                ? Array.Empty<string>()
                : path.Replace("[", ".[").Split('.', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
        }

        public event EventHandler Changed;

        public object Root
        {
            get => _root;
            set
            {
                _root = value;
                Array.ForEach(_formatted, p => p.Root = value);
                Subscribe();
            }
        }

        public bool TryGetValue(out object value)
        {
            if (_format != null)
            {
                value = string.Format(_format, _formatted.Select(p => p.TryGetValue(out var part) ? part : null).ToArray());
                return true;
            }

            value = _literal ?? _root;
            foreach (var step in _steps)
            {
                if (value == null || !TryStep(value, step, out value))
                {
                    return false;
                }
            }

            return true;
        }

        public bool TrySetValue(object value)
        {
            if (_steps.Length == 0)
            {
                return false;
            }

            object owner = _root;
            foreach (var step in _steps[..^1])
            {
                if (owner == null || !TryStep(owner, step, out owner))
                {
                    return false;
                }
            }

            var property = owner?.GetType().GetProperty(_steps[^1]);
            if (property == null || !property.CanWrite)
            {
                return false;
            }

            property.SetValue(owner, property.PropertyType.MakeSafeValue(value));
            return true;
        }

        private static bool TryStep(object owner, string step, out object value)
        {
            value = null;
            if (step.StartsWith('['))
            {
                var key = step.Trim('[', ']').Trim('\'', '"');
                if (owner is System.Collections.IList list && int.TryParse(key, out var index))
                {
                    if (index < 0 || index >= list.Count)
                    {
                        return false;
                    }

                    value = list[index];
                    return true;
                }

                var indexer = owner.GetType().GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 1);
                if (indexer == null)
                {
                    return false;
                }

                var keyType = indexer.GetIndexParameters()[0].ParameterType;
                value = indexer.GetValue(owner, new[] { keyType.MakeSafeValue(key) });
                return true;
            }

            var property = owner.GetType().GetProperty(step, BindingFlags.Public | BindingFlags.Instance);
            if (property == null)
            {
                return false;
            }

            value = property.GetValue(owner);
            return true;
        }

        private void Subscribe()
        {
            Unsubscribe();
            object current = _root;
            foreach (var step in _steps)
            {
                if (current == null)
                {
                    break;
                }

                var name = step.StartsWith('[') ? "Item[]" : step;
                if (current is INotifyPropertyChanged notifying)
                {
                    PropertyChangedEventHandler handler = (_, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
                        {
                            Subscribe();
                            Changed?.Invoke(this, EventArgs.Empty);
                        }
                    };
                    notifying.PropertyChanged += handler;
                    _unsubscribe.Add(() => notifying.PropertyChanged -= handler);
                }

                if (step.StartsWith('[') && current is INotifyCollectionChanged collection)
                {
                    NotifyCollectionChangedEventHandler handler = (_, _) =>
                    {
                        Subscribe();
                        Changed?.Invoke(this, EventArgs.Empty);
                    };
                    collection.CollectionChanged += handler;
                    _unsubscribe.Add(() => collection.CollectionChanged -= handler);
                }

                if (!TryStep(current, step, out current))
                {
                    break;
                }
            }
        }

        private void Unsubscribe()
        {
            _unsubscribe.ForEach(unsubscribe => unsubscribe());
            _unsubscribe.Clear();
        }

        public void Dispose()
        {
            Unsubscribe();
            Array.ForEach(_formatted, p => p.Dispose());
        }
    }

    /// <summary>
    /// One binding from a source path to a target: the value flows to the target (once, for
    /// OneTime), and for TwoWay and OneWayToSource back from it. A converter's UnsetValue shows the
    /// fallback value.
    /// </summary>
    public class MvxFullBinding : IMvxUpdateableBinding
    {
        private readonly MvxBindingDescription _description;
        private readonly MvxSourcePath _source;
        private IMvxTargetBinding _target;
        private bool _updatingSource;

        public MvxFullBinding(MvxBindingRequest request)
        {
            _description = request.Description;
            _target = MvxBindingSingletonCache.TargetBindingFactory.CreateBinding(request.Target, _description.TargetName);
            if (_target == null)
            {
                MvxBindingSingletonCache.Warn(null, "Failed to create target binding for {0} on {1}", _description.TargetName, request.Target?.GetType().Name);
            }

            _source = new MvxSourcePath(_description.Source.SourcePropertyPath);
            if (_target != null && Mode is MvxBindingMode.TwoWay or MvxBindingMode.OneWayToSource)
            {
                _target.SubscribeToEvents();
                _target.ValueChanged += OnTargetChanged;
            }

            if (Mode is MvxBindingMode.OneWay or MvxBindingMode.TwoWay)
            {
                _source.Changed += (_, _) => UpdateTarget();
            }

            DataContext = request.Source;
        }

        private MvxBindingMode Mode
            => _description.Mode != MvxBindingMode.Default ? _description.Mode : _target?.DefaultMode ?? MvxBindingMode.OneWay;

        public object DataContext
        {
            get => _source.Root;
            set
            {
                _source.Root = value;
                if (Mode != MvxBindingMode.OneWayToSource)
                {
                    UpdateTarget();
                }
            }
        }

        private void UpdateTarget()
        {
            if (_target == null || _updatingSource)
            {
                return;
            }

            var step = _description.Source;
            object value;
            if (!_source.TryGetValue(out value))
            {
                value = step.FallbackValue;
            }
            else if (step.Converter != null)
            {
                value = step.Converter.Convert(value, _target.TargetValueType, step.ConverterParameter, CultureInfo.CurrentUICulture);
                if (value == MvxBindingConstant.DoNothing)
                {
                    return;
                }

                if (value == MvxBindingConstant.UnsetValue)
                {
                    value = step.FallbackValue;
                }
            }

            try
            {
                _target.SetValue(value);
            }
            catch (Exception exception)
            {
                MvxBindingSingletonCache.Warn(exception, "Problem seen during binding execution for {0}", _description.TargetName);
            }
        }

        private void OnTargetChanged(object sender, MvxTargetChangedEventArgs e)
        {
            var step = _description.Source;
            var value = step.Converter != null ? step.Converter.ConvertBack(e.Value, typeof(object), step.ConverterParameter, CultureInfo.CurrentUICulture) : e.Value;
            if (value == MvxBindingConstant.DoNothing || value == MvxBindingConstant.UnsetValue)
            {
                return;
            }

            _updatingSource = true;
            try
            {
                _source.TrySetValue(value);
            }
            finally
            {
                _updatingSource = false;
            }
        }

        public void Dispose()
        {
            _source.Dispose();
            _target?.Dispose();
            _target = null;
        }
    }

    /// <summary>
    /// Wraps the bound command so it runs with the parameter the binding gives.
    /// </summary>
    public class MvxCommandParameterValueConverter : MvxValueConverter<ICommand, ICommand>
    {
        private readonly object _commandParameter;

        public MvxCommandParameterValueConverter(object commandParameter) { _commandParameter = commandParameter; }

        protected override ICommand Convert(ICommand value, Type targetType, object parameter, CultureInfo culture)
            => value == null ? null : new MvxWrappingCommand(value, _commandParameter);
    }

    public class MvxWrappingCommand : ICommand
    {
        private readonly ICommand _wrapped;
        private readonly object _commandParameter;

        public MvxWrappingCommand(ICommand wrapped, object commandParameter)
        {
            _wrapped = wrapped;
            _commandParameter = commandParameter;
        }

        public event EventHandler CanExecuteChanged
        {
            add => _wrapped.CanExecuteChanged += value;
            remove => _wrapped.CanExecuteChanged -= value;
        }

        public bool CanExecute(object parameter) => _wrapped.CanExecute(_commandParameter);

        public void Execute(object parameter) => _wrapped.Execute(_commandParameter);
    }

    public class MvxFromTextBinder
    {
        public IEnumerable<IMvxUpdateableBinding> Bind(object source, object target, string bindingText)
            => Bind(source, target, MvxBindingSingletonCache.BindingDescriptionParser.Parse(bindingText));

        public IEnumerable<IMvxUpdateableBinding> Bind(object source, object target, IEnumerable<MvxBindingDescription> bindingDescriptions)
            => bindingDescriptions.Select(description => BindSingle(new MvxBindingRequest(source, target, description))).ToList();

        public IMvxUpdateableBinding BindSingle(MvxBindingRequest bindingRequest) => new MvxFullBinding(bindingRequest);
    }
}

namespace MvvmCross.Binding.Parse.Binding
{
    public interface IMvxBindingDescriptionParser
    {
        IEnumerable<MvxBindingDescription> Parse(string text);
    }

    public interface IMvxBindingParser
    {
        bool TryParseBindingDescription(string text, out MvxBindingDescription description);
    }

    /// <summary>
    /// Reads "Target Path, Converter=Name, ConverterParameter=Value, FallbackValue=Value,
    /// Mode=TwoWay; ..." into binding descriptions; a description without a path binds the whole
    /// data context. The path may be the one Tibet form Format('{0};{1}', PathA, PathB).
    /// </summary>
    public class MvxSwissBindingParser : IMvxBindingParser
    {
        public virtual bool TryParseBindingDescription(string text, out MvxBindingDescription description)
        {
            description = null;
            var parts = SplitOutsideQuotes(text, ',');
            if (parts.Count == 0 || string.IsNullOrWhiteSpace(parts[0]))
            {
                return false;
            }

            var head = parts[0].Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            description = new MvxBindingDescription
            {
                TargetName = head[0],
                Source = new MvxSourceStepDescription { SourcePropertyPath = head.Length > 1 ? head[1].Trim() : string.Empty }
            };
            string converterName = null;
            foreach (var part in parts.Skip(1))
            {
                var pair = part.Split('=', 2);
                var value = pair.Length > 1 ? ReadValue(pair[1].Trim()) : null;
                // Only these four keys are read, and any other, such as Path or CommandParameter,
                // is skipped without error, unlike MvvmCross's Swiss parser, which also reads Path
                // and CommandParameter.
                switch (pair[0].Trim())
                {
                    case "Converter":
                        converterName = value as string;
                        break;
                    case "ConverterParameter":
                        description.Source.ConverterParameter = value;
                        break;
                    case "FallbackValue":
                        description.Source.FallbackValue = value;
                        break;
                    case "Mode":
                        description.Mode = Enum.Parse<MvxBindingMode>(value as string ?? "Default", true);
                        break;
                }
            }

            if (converterName != null)
            {
                description.Source.Converter = MvxBindingSingletonCache.FindConverter(converterName);
            }

            return true;
        }

        protected static object ReadValue(string text)
        {
            if (text.Length >= 2 && (text[0] == '\'' || text[0] == '"') && text[^1] == text[0])
            {
                return text[1..^1];
            }

            if (bool.TryParse(text, out var flag))
            {
                return flag;
            }

            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var whole))
            {
                return whole;
            }

            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
            {
                return number;
            }

            return text == "null" ? null : text;
        }

        protected static List<string> SplitOutsideQuotes(string text, char separator)
        {
            var parts = new List<string>();
            var start = 0;
            var depth = 0;
            char quote = '\0';
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (quote != '\0')
                {
                    if (c == quote)
                    {
                        quote = '\0';
                    }
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == '(' || c == ')')
                {
                    depth += c == '(' ? 1 : -1;
                }
                else if (c == separator && depth == 0)
                {
                    parts.Add(text[start..i]);
                    start = i + 1;
                }
            }

            parts.Add(text[start..]);
            return parts.Where(p => !string.IsNullOrWhiteSpace(p)).ToList();
        }

        public static List<string> SplitDescriptions(string text) => SplitOutsideQuotes(text ?? string.Empty, ';');
    }

    public class MvxBindingDescriptionParser : IMvxBindingDescriptionParser
    {
        private static IMvxBindingParser Parser
            => Mvx.IoCProvider.TryResolve<IMvxBindingParser>(out var parser) ? parser : new MvxSwissBindingParser();

        public IEnumerable<MvxBindingDescription> Parse(string text) => ParseWith(Parser, text);

        private static IEnumerable<MvxBindingDescription> ParseWith(IMvxBindingParser parser, string text)
        {
            foreach (var part in MvxSwissBindingParser.SplitDescriptions(text))
            {
                if (parser.TryParseBindingDescription(part, out var description))
                {
                    yield return description;
                }
            }
        }
    }
}

namespace MvvmCross.Binding.Parse.Binding.Lang
{
    public interface IMvxLanguageBindingParser : IMvxBindingParser
    {
        string DefaultConverterName { get; set; }
        string DefaultTextSourceName { get; set; }
    }

    /// <summary>
    /// Reads "Target Key" language bindings: the target shows the text of that key, read from the
    /// data context's text source through the language converter.
    /// </summary>
    public class MvxLanguageBindingParser : MvxSwissBindingParser, IMvxLanguageBindingParser
    {
        public string DefaultConverterName { get; set; } = "Language";

        public string DefaultTextSourceName { get; set; } = "TextSource";

        public override bool TryParseBindingDescription(string text, out MvxBindingDescription description)
        {
            if (!base.TryParseBindingDescription(text, out description))
            {
                return false;
            }

            var key = description.Source.SourcePropertyPath;
            description.Source.SourcePropertyPath = DefaultTextSourceName;
            description.Source.ConverterParameter = key;
            description.Source.Converter ??= MvxBindingSingletonCache.ValueConverterLookup.Find(DefaultConverterName);
            description.Mode = MvxBindingMode.OneTime;
            return true;
        }
    }
}

namespace MvvmCross.Base
{
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }
}

namespace MvvmCross.Binding.BindingContext
{
    using MvvmCross.Base;

    public interface IMvxBindingContext : IMvxDataConsumer
    {
        void DelayBind(Action action);
        void RegisterBinding(object target, IMvxUpdateableBinding binding);
        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    /// <summary>
    /// Keeps a view's bindings and hands them each new data context; the delayed bindings are made
    /// once the first data context is set.
    /// </summary>
    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<KeyValuePair<object, IMvxUpdateableBinding>> _bindings = new();
        private readonly List<Action> _delayedActions = new();
        private object _dataContext;

        public MvxBindingContext() { }

        public MvxBindingContext(object dataContext) { _dataContext = dataContext; }

        public object DataContext
        {
            get => _dataContext;
            set
            {
                if (ReferenceEquals(_dataContext, value))
                {
                    return;
                }

                _dataContext = value;
                foreach (var binding in _bindings.ToList())
                {
                    binding.Value.DataContext = value;
                }

                if (value != null && _delayedActions.Count > 0)
                {
                    var actions = _delayedActions.ToList();
                    _delayedActions.Clear();
                    actions.ForEach(action => action());
                }
            }
        }

        public void DelayBind(Action action)
        {
            if (_dataContext != null)
            {
                action();
            }
            else
            {
                _delayedActions.Add(action);
            }
        }

        public void RegisterBinding(object target, IMvxUpdateableBinding binding) => _bindings.Add(new(target, binding));

        public virtual void ClearAllBindings()
        {
            _bindings.ForEach(binding => binding.Value.Dispose());
            _bindings.Clear();
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget self)
            where TTarget : class, IMvxBindingContextOwner
            => new(self);

        public static void DelayBind(this IMvxBindingContextOwner owner, Action action) => owner.BindingContext.DelayBind(action);

        public static void ClearAllBindings(this IMvxBindingContextOwner owner) => owner.BindingContext.ClearAllBindings();

        /// <summary>
        /// Binds the target by a binding text against the owner's data context, and keeps the
        /// bindings with the owner.
        /// </summary>
        public static void AddBindings(this IMvxBindingContextOwner owner, object target, string bindingText)
        {
            foreach (var binding in new MvxFromTextBinder().Bind(owner.BindingContext.DataContext, target, bindingText))
            {
                owner.BindingContext.RegisterBinding(target, binding);
            }
        }
    }

    public interface IMvxApplicable
    {
        void Apply();
    }

    public abstract class MvxBaseFluentBindingDescription<TTarget> : IMvxApplicable where TTarget : class
    {
        protected MvxBaseFluentBindingDescription(IMvxBindingContextOwner bindingContextOwner, TTarget target)
        {
            BindingContextOwner = bindingContextOwner;
            Target = target;
        }

        protected IMvxBindingContextOwner BindingContextOwner { get; }
        protected TTarget Target { get; }
        protected MvxBindingDescription Description { get; } = new();
        protected object CommandParameterValue { get; set; }
        protected bool HasCommandParameter { get; set; }

        public virtual void Apply()
        {
            var description = Description;
            description.TargetName ??= MvxBindingSingletonCache.DefaultBindingNameLookup.DefaultFor(Target.GetType());
            description.Source.SourcePropertyPath ??= string.Empty;
            if (HasCommandParameter)
            {
                description.Source.Converter = new MvxCommandParameterValueConverter(CommandParameterValue);
            }

            var binding = new MvxFromTextBinder().BindSingle(new MvxBindingRequest(BindingContextOwner.BindingContext.DataContext, Target, description));
            BindingContextOwner.BindingContext.RegisterBinding(Target, binding);
        }

        protected static string PathOf(LambdaExpression expression)
        {
            var parts = new List<string>();
            var current = expression.Body;
            while (true)
            {
                switch (current)
                {
                    case UnaryExpression unary when unary.NodeType is ExpressionType.Convert or ExpressionType.ConvertChecked:
                        current = unary.Operand;
                        continue;
                    case MemberExpression member:
                        parts.Insert(0, member.Member.Name);
                        current = member.Expression;
                        continue;
                    case MethodCallExpression call when call.Method.Name == "get_Item" && call.Arguments.Count == 1:
                        parts.Insert(0, "[" + Expression.Lambda(call.Arguments[0]).Compile().DynamicInvoke() + "]");
                        current = call.Object;
                        continue;
                    case BinaryExpression index when index.NodeType == ExpressionType.ArrayIndex:
                        parts.Insert(0, "[" + Expression.Lambda(index.Right).Compile().DynamicInvoke() + "]");
                        current = index.Left;
                        continue;
                }

                break;
            }

            return string.Join(".", parts).Replace(".[", "[");
        }
    }

    public class MvxFluentBindingDescription<TTarget, TSource> : MvxBaseFluentBindingDescription<TTarget> where TTarget : class
    {
        public MvxFluentBindingDescription(IMvxBindingContextOwner bindingContextOwner, TTarget target) : base(bindingContextOwner, target) { }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            Description.TargetName = targetPropertyName;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For<TTargetProperty>(Expression<Func<TTarget, TTargetProperty>> targetPropertyPath)
            => For(PathOf(targetPropertyPath));

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePropertyPath)
        {
            Description.Source.SourcePropertyPath = sourcePropertyPath;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourcePropertyPath) => To(PathOf(sourcePropertyPath));

        public MvxFluentBindingDescription<TTarget, TSource> To<TOtherSource>(Expression<Func<TOtherSource, object>> sourcePropertyPath) => To(PathOf(sourcePropertyPath));

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            Description.Source.Converter = MvxBindingSingletonCache.FindConverter(converterName);
            Description.Source.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            Description.Source.Converter = converter;
            Description.Source.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion<TValueConverter>(object converterParameter = null) where TValueConverter : IMvxValueConverter, new()
            => WithConversion(new TValueConverter(), converterParameter);

        public MvxFluentBindingDescription<TTarget, TSource> CommandParameter(object parameter)
        {
            CommandParameterValue = parameter;
            HasCommandParameter = true;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Mode(MvxBindingMode mode)
        {
            Description.Mode = mode;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> OneWay() => Mode(MvxBindingMode.OneWay);

        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() => Mode(MvxBindingMode.TwoWay);

        public MvxFluentBindingDescription<TTarget, TSource> OneTime() => Mode(MvxBindingMode.OneTime);
    }

    /// <summary>
    /// The bindings of one view, made together by Apply.
    /// </summary>
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> : IMvxApplicable
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget _bindingContextOwner;
        private readonly List<IMvxApplicable> _applicables = new();

        public MvxFluentBindingDescriptionSet(TOwningTarget bindingContextOwner) { _bindingContextOwner = bindingContextOwner; }

        public MvxFluentBindingDescription<TOwningTarget, TSource> Bind() => Bind(_bindingContextOwner);

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(_bindingContextOwner, childTarget);
            _applicables.Add(description);
            return description;
        }

        public void Apply()
        {
            _applicables.ForEach(applicable => applicable.Apply());
            _applicables.Clear();
        }
    }
}
