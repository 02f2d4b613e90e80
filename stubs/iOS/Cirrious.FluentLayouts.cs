// Stand-in for Cirrious.FluentLayouts.Touch (no registry here serves it): fluent constraints between
// views, each one a layout constraint that the view keeps (there is no layout engine to solve them).
using UIKit;

namespace Cirrious.FluentLayouts.Touch
{
    /// <summary>One constraint on a view's attribute, relative to another view's attribute or to a constant.</summary>
    public class FluentLayout
    {
        public FluentLayout(UIView view, NSLayoutAttribute attribute, NSLayoutRelation relation, UIView secondItem, NSLayoutAttribute secondAttribute)
        {
            View = view;
            Attribute = attribute;
            Relation = relation;
            SecondItem = secondItem;
            SecondAttribute = secondAttribute;
        }

        public UIView View { get; }

        public NSLayoutAttribute Attribute { get; }

        public NSLayoutRelation Relation { get; private set; }

        public UIView SecondItem { get; }

        public NSLayoutAttribute SecondAttribute { get; }

        public nfloat Constant { get; private set; }

        public float Priority { get; private set; } = 1000;

        public FluentLayout Plus(nfloat constant)
        {
            Constant += constant;
            return this;
        }

        public FluentLayout Minus(nfloat constant) => Plus(-constant);

        public FluentLayout EqualTo(nfloat constant = default)
        {
            Relation = NSLayoutRelation.Equal;
            Constant = constant;
            return this;
        }

        public FluentLayout SetPriority(float priority)
        {
            Priority = priority;
            return this;
        }

        public NSLayoutConstraint ToLayoutConstraint()
        {
            var constraint = NSLayoutConstraint.Create(View, Attribute, Relation, SecondItem, SecondAttribute, 1, Constant);
            constraint.Priority = Priority;
            return constraint;
        }
    }

    public static class UIViewAndLayoutExtensions
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<FluentLayout, NSLayoutConstraint> Added = new();

        public static FluentLayout AtLeftOf(this UIView view, UIView parentView, nfloat margin = default)
            => Same(view, parentView, NSLayoutAttribute.Left).Plus(margin);

        public static FluentLayout AtTopOf(this UIView view, UIView parentView, nfloat margin = default)
            => Same(view, parentView, NSLayoutAttribute.Top).Plus(margin);

        public static FluentLayout AtRightOf(this UIView view, UIView parentView, nfloat margin = default)
            => Same(view, parentView, NSLayoutAttribute.Right).Minus(margin);

        public static FluentLayout AtBottomOf(this UIView view, UIView parentView, nfloat margin = default)
            => Same(view, parentView, NSLayoutAttribute.Bottom).Minus(margin);

        /// <summary>The view's bottom at the bottom of the parent's safe area, less the margin.</summary>
        public static FluentLayout AtBottomOfSafeArea(this UIView view, UIView parentView, nfloat margin = default)
            => view.AtBottomOf(parentView, margin + parentView.SafeAreaInsets.Bottom);

        public static FluentLayout Below(this UIView view, UIView previous, nfloat margin = default)
            => new FluentLayout(view, NSLayoutAttribute.Top, NSLayoutRelation.Equal, previous, NSLayoutAttribute.Bottom).Plus(margin);

        public static FluentLayout WithSameLeft(this UIView view, UIView previous) => Same(view, previous, NSLayoutAttribute.Left);

        public static FluentLayout WithSameTop(this UIView view, UIView previous) => Same(view, previous, NSLayoutAttribute.Top);

        public static FluentLayout WithSameRight(this UIView view, UIView previous) => Same(view, previous, NSLayoutAttribute.Right);

        public static FluentLayout WithSameBottom(this UIView view, UIView previous) => Same(view, previous, NSLayoutAttribute.Bottom);

        public static FluentLayout WithSameWidth(this UIView view, UIView previous) => Same(view, previous, NSLayoutAttribute.Width);

        public static FluentLayout Width(this UIView view) => new FluentLayout(view, NSLayoutAttribute.Width, NSLayoutRelation.Equal, null, NSLayoutAttribute.NoAttribute);

        public static FluentLayout Height(this UIView view) => new FluentLayout(view, NSLayoutAttribute.Height, NSLayoutRelation.Equal, null, NSLayoutAttribute.NoAttribute);

        /// <summary>Adds the constraints to the view, each as a layout constraint it keeps.</summary>
        public static void AddConstraints(this UIView view, params FluentLayout[] fluentLayouts)
        {
            foreach (var layout in fluentLayouts)
            {
                var constraint = layout.ToLayoutConstraint();
                Added.AddOrUpdate(layout, constraint);
                view.AddConstraint(constraint);
            }
        }

        /// <summary>Takes the constraints added for these fluent layouts off the view.</summary>
        public static void RemoveConstraints(this UIView view, params FluentLayout[] fluentLayouts)
        {
            foreach (var layout in fluentLayouts)
            {
                if (Added.TryGetValue(layout, out var constraint))
                    view.RemoveConstraint(constraint);
            }
        }

        public static void SubviewsDoNotTranslateAutoresizingMaskIntoConstraints(this UIView view)
        {
            foreach (var subview in view.Subviews)
                subview.TranslatesAutoresizingMaskIntoConstraints = false;
        }

        private static FluentLayout Same(UIView view, UIView other, NSLayoutAttribute attribute)
            => new FluentLayout(view, attribute, NSLayoutRelation.Equal, other, attribute);
    }
}
