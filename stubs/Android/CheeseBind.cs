// Stand-in for CheeseBind (Cheeseknife), which no registry here serves: Bind sets each field marked
// [BindView(id)] to the view of that id under the activity's content view (or the view given), and
// hooks each method marked [OnClick(id)] to the clicks of that view.
using System.Reflection;
using Android.Views;

namespace CheeseBind
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class BindViewAttribute : Attribute
    {
        public BindViewAttribute(int value)
        {
            Value = value;
        }

        public int Value { get; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class OnClickAttribute : Attribute
    {
        public OnClickAttribute(int value)
        {
            Value = value;
        }

        public int Value { get; }
    }

    public static class Cheeseknife
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Bind(Android.App.Activity target) => Bind(target, target.ContentView);

        public static void Bind(object target, View view)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(Members | BindingFlags.DeclaredOnly))
                {
                    if (field.GetCustomAttribute<BindViewAttribute>() is { } bind)
                        field.SetValue(target, view?.FindViewById(bind.Value));
                }
                foreach (var property in type.GetProperties(Members | BindingFlags.DeclaredOnly))
                {
                    if (property.GetCustomAttribute<BindViewAttribute>() is { } bind)
                        property.SetValue(target, view?.FindViewById(bind.Value));
                }
                foreach (var method in type.GetMethods(Members | BindingFlags.DeclaredOnly))
                {
                    if (method.GetCustomAttribute<OnClickAttribute>() is not { } click || view?.FindViewById(click.Value) is not { } source)
                        continue;
                    var arguments = method.GetParameters().Length == 0 ? Array.Empty<object>() : null;
                    source.Click += (sender, e) => method.Invoke(target, arguments ?? new[] { sender, e }.Take(method.GetParameters().Length).ToArray());
                }
            }
        }
    }
}
