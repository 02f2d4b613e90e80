// Stand-in for MvvmCross's IoC container (MvvmCross.IoC and the static Mvx entry point).
// MvvmCross is not served by any registry here; this is a small working replacement written
// from the calls the project makes: registrations, lazy singletons and constructor injection.
using System.Collections.Concurrent;
using System.Reflection;
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        private static IMvxIoCProvider _ioCProvider;

        public static IMvxIoCProvider IoCProvider
        {
            get => _ioCProvider ??= new MvxIoCProvider();
            set => _ioCProvider = value;
        }
    }
}

namespace MvvmCross.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException(string message) : base(message) { }
        public MvxException(string message, Exception inner) : base(message, inner) { }
        public MvxException(Exception inner, string message) : base(message, inner) { }
    }
}

namespace MvvmCross.IoC
{
    using MvvmCross.Exceptions;

    /// <summary>
    /// The injector of an object's properties; the container here builds objects through their
    /// constructors only, so nothing is injected into properties.
    /// </summary>
    public class MvxPropertyInjector
    {
    }

    public interface IMvxIoCProvider
    {
        bool CanResolve<T>() where T : class;
        bool CanResolve(Type type);
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        bool TryResolve<T>(out T resolved) where T : class;
        bool TryResolve(Type type, out object resolved);
        object IoCConstruct(Type type);
        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
        void RegisterType(Type tFrom, Type tTo);
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;
        void RegisterSingleton(Type tInterface, object theObject);
        void RegisterSingleton(Type tInterface, Func<object> theConstructor);
    }

    /// <summary>
    /// Registrations are kept per service type; a later registration replaces an earlier one.
    /// </summary>
    public class MvxIoCProvider : IMvxIoCProvider
    {
        private abstract class Resolver
        {
            public abstract object Resolve();
        }

        private sealed class TypeResolver : Resolver
        {
            private readonly MvxIoCProvider _owner;
            private readonly Type _type;
            public TypeResolver(MvxIoCProvider owner, Type type) { _owner = owner; _type = type; }
            public override object Resolve() => _owner.IoCConstruct(_type);

            /// <summary>Builds the registered open generic type closed over the asked type's arguments.</summary>
            public object Resolve(Type[] typeArguments) => _owner.IoCConstruct(_type.MakeGenericType(typeArguments));
        }

        private sealed class SingletonResolver : Resolver
        {
            private readonly object _instance;
            public SingletonResolver(object instance) { _instance = instance; }
            public override object Resolve() => _instance;
        }

        private sealed class LazySingletonResolver : Resolver
        {
            private readonly Lazy<object> _lazy;
            public LazySingletonResolver(Func<object> constructor) { _lazy = new Lazy<object>(constructor, LazyThreadSafetyMode.ExecutionAndPublication); }
            public override object Resolve() => _lazy.Value;
        }

        private readonly ConcurrentDictionary<Type, Resolver> _resolvers = new();

        public bool CanResolve<T>() where T : class => CanResolve(typeof(T));

        public bool CanResolve(Type type) => _resolvers.ContainsKey(type) || (type.IsGenericType && _resolvers.ContainsKey(type.GetGenericTypeDefinition()));

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (!TryResolve(type, out var resolved))
            {
                // This stub throws MvxException itself here and in IoCConstruct, unlike MvvmCross,
                // which throws its subclass MvxIoCResolveException.
                throw new MvxException($"Failed to resolve type {type.FullName}");
            }

            return resolved;
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            var ok = TryResolve(typeof(T), out var value);
            resolved = value as T;
            return ok;
        }

        public bool TryResolve(Type type, out object resolved)
        {
            if (_resolvers.TryGetValue(type, out var resolver))
            {
                resolved = resolver.Resolve();
                return true;
            }

            // An open generic type registered for the asked type's definition (ILogger<> as Logger<>).
            if (type.IsGenericType && _resolvers.TryGetValue(type.GetGenericTypeDefinition(), out var open) && open is TypeResolver typeResolver)
            {
                resolved = typeResolver.Resolve(type.GetGenericArguments());
                return true;
            }

            resolved = null;
            return false;
        }

        /// <summary>
        /// Builds the type through its public constructor with the most parameters that can all be
        /// supplied from the container.
        /// </summary>
        public object IoCConstruct(Type type)
        {
            // Every public constructor is tried, longest first, falling back to a shorter one when
            // a parameter cannot be supplied; MvvmCross takes only the constructor with the most
            // parameters and fails if one it needs cannot be resolved.
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length);
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                var values = new object[parameters.Length];
                var ok = true;
                for (var i = 0; i < parameters.Length && ok; i++)
                {
                    var parameter = parameters[i];
                    if (TryResolve(parameter.ParameterType, out var resolved))
                    {
                        values[i] = resolved;
                    }
                    else if (parameter.HasDefaultValue)
                    {
                        values[i] = parameter.DefaultValue;
                    }
                    else
                    {
                        ok = false;
                    }
                }

                if (ok)
                {
                    try
                    {
                        return constructor.Invoke(values);
                    }
                    catch (TargetInvocationException ex)
                    {
                        throw new MvxException($"Failed to construct {type.FullName}", ex.InnerException ?? ex);
                    }
                }
            }

            throw new MvxException($"Failed to construct and resolve parameters for type {type.FullName}");
        }

        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom => RegisterType(typeof(TFrom), typeof(TTo));

        public void RegisterType(Type tFrom, Type tTo) => _resolvers[tFrom] = new TypeResolver(this, tTo);

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class => RegisterSingleton(typeof(TInterface), theObject);

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class => RegisterSingleton(typeof(TInterface), () => theConstructor());

        public void RegisterSingleton(Type tInterface, object theObject) => _resolvers[tInterface] = new SingletonResolver(theObject);

        public void RegisterSingleton(Type tInterface, Func<object> theConstructor) => _resolvers[tInterface] = new LazySingletonResolver(theConstructor);
    }

    public static class MvxIoCProviderExtensions
    {
        public static void LazyConstructAndRegisterSingleton<TInterface, TType>(this IMvxIoCProvider ioc)
            where TInterface : class where TType : class, TInterface
            => ioc.RegisterSingleton<TInterface>(() => (TType)ioc.IoCConstruct(typeof(TType)));

        public static void LazyConstructAndRegisterSingleton<TInterface>(this IMvxIoCProvider ioc, Func<TInterface> constructor)
            where TInterface : class
            => ioc.RegisterSingleton(constructor);
    }

    /// <summary>
    /// A type paired with the service types it is to be registered under.
    /// </summary>
    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; }
        public Type ImplementationType { get; }
    }

    public static class MvxTypeExtensionMethods
    {
        public static IEnumerable<Type> ExceptionSafeGetTypes(this Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
            => assembly.ExceptionSafeGetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters)
                .Where(t => t.GetConstructors(BindingFlags.Public | BindingFlags.Instance).Any());

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
            => types.Where(t => t.Name.EndsWith(endingWith, StringComparison.Ordinal));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
            => types.Select(t => new ServiceTypeAndImplementationTypePair(
                t.GetInterfaces().Where(i => !i.ContainsGenericParameters).ToList(), t));

        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
            => RegisterAsLazySingleton(pairs, Mvx.IoCProvider);

        /// <summary>
        /// All service types of one implementation share a single lazily built instance.
        /// </summary>
        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs, IMvxIoCProvider iocProvider)
        {
            foreach (var pair in pairs)
            {
                if (pair.ServiceTypes.Count == 0)
                {
                    continue;
                }

                var implementationType = pair.ImplementationType;
                var lazy = new Lazy<object>(() => iocProvider.IoCConstruct(implementationType), LazyThreadSafetyMode.ExecutionAndPublication);
                foreach (var serviceType in pair.ServiceTypes)
                {
                    iocProvider.RegisterSingleton(serviceType, () => lazy.Value);
                }
            }
        }
    }
}
