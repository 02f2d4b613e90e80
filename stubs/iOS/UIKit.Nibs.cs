// Stand-in for nib and storyboard loading in UIKit (.NET for iOS): reads the .xib and .storyboard
// files in the bundle's resources (Interface Builder's XML) in their plainest form. Each object
// element becomes the UIKit object of its kind, or of its customClass (the managed class whose
// Register name or class name it is); views get their frame, tag, hidden state, text, title and
// subviews; <outlet property=".." destination=".."/> connections set the named properties; then
// every view gets AwakeFromNib. Nothing else of the files is read.
using System.Reflection;
using System.Xml.Linq;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
    public class UINib : NSObject
    {
        private readonly string _path;

        private UINib(string path)
        {
            _path = path;
        }

        public static UINib FromName(string name, NSBundle bundleOrNil)
            => new UINib(Path.Combine((bundleOrNil ?? NSBundle.MainBundle).ResourcePath, name + ".xib"));

        /// <summary>The nib's top-level objects, made anew, with the owner's outlets set.</summary>
        public NSObject[] Instantiate(NSObject ownerOrNil, NSDictionary optionsOrNil) => Load(ownerOrNil).ToArray();

        internal NSArray Load(NSObject owner)
        {
            if (!File.Exists(_path))
                throw new FileNotFoundException("no such nib in the bundle", _path);
            var objects = XDocument.Load(_path).Root?.Element("objects");
            var loader = new NibLoader(owner);
            var topLevel = loader.Read(objects);
            loader.Finish();
            return new NSArray(topLevel.ToArray());
        }

        /// <summary>Makes an object of the class, as the runtime makes the managed peer of a native one.</summary>
        internal static object CreateObject(Type type)
        {
            var handleCtor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, new[] { typeof(IntPtr) })
                ?? type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, new[] { typeof(NativeHandle) });
            if (handleCtor is not null)
            {
                var handle = (IntPtr)Runtime.NewHandle();
                return handleCtor.Invoke(new object[] { handleCtor.GetParameters()[0].ParameterType == typeof(IntPtr) ? handle : (NativeHandle)handle });
            }
            return Activator.CreateInstance(type, nonPublic: true);
        }
    }

    public class UIStoryboard : NSObject
    {
        private readonly string _path;

        private UIStoryboard(string path)
        {
            _path = path;
        }

        public static UIStoryboard FromName(string name, NSBundle storyboardBundleOrNil)
            => new UIStoryboard(Path.Combine((storyboardBundleOrNil ?? NSBundle.MainBundle).ResourcePath, name + ".storyboard"));

        /// <summary>Makes the controller the storyboard names with the identifier, with its view and outlets.</summary>
        public UIViewController InstantiateViewController(string identifier)
        {
            var root = Document().Root;
            var id = root?.Descendants().FirstOrDefault(e => (string)e.Attribute("storyboardIdentifier") == identifier)?.Attribute("id")?.Value;
            return Instantiate(root, id) ?? throw new InvalidOperationException($"Storyboard {Path.GetFileName(_path)} has no view controller with identifier {identifier}");
        }

        private XDocument Document()
        {
            if (!File.Exists(_path))
                throw new FileNotFoundException("no such storyboard in the bundle", _path);
            return XDocument.Load(_path);
        }

        private UIViewController Instantiate(XElement root, string id)
        {
            var scene = root?.Descendants("scene").FirstOrDefault(s => s.Element("objects")?.Elements().Any(e => (string)e.Attribute("id") == id) == true);
            if (scene is null)
                return null;
            var loader = new NibLoader(null);
            var controller = loader.Read(scene.Element("objects")).OfType<UIViewController>().FirstOrDefault();
            loader.Finish();
            if (controller is not null)
                controller.Storyboard = this;
            return controller;
        }
    }

    /// <summary>Reads the object elements of a nib or a scene and connects their outlets.</summary>
    internal sealed class NibLoader
    {
        private static readonly Dictionary<string, Type> Kinds = new()
        {
            ["view"] = typeof(UIView),
            ["label"] = typeof(UILabel),
            ["button"] = typeof(UIButton),
            ["imageView"] = typeof(UIImageView),
            ["tableView"] = typeof(UITableView),
            ["tableViewCell"] = typeof(UITableViewCell),
            ["collectionView"] = typeof(UICollectionView),
            ["collectionViewCell"] = typeof(UICollectionViewCell),
            ["collectionReusableView"] = typeof(UICollectionReusableView),
            ["activityIndicatorView"] = typeof(UIActivityIndicatorView),
            ["searchBar"] = typeof(UISearchBar),
            ["switch"] = typeof(UISwitch),
            ["segmentedControl"] = typeof(UISegmentedControl),
            ["datePicker"] = typeof(UIDatePicker),
            ["textField"] = typeof(UITextField),
            ["textView"] = typeof(UITextView),
            ["scrollView"] = typeof(UIScrollView),
            ["stackView"] = typeof(UIStackView),
            ["pageControl"] = typeof(UIPageControl),
            ["slider"] = typeof(UISlider),
            ["stepper"] = typeof(UIStepper),
            ["progressView"] = typeof(UIProgressView),
            ["tabBar"] = typeof(UITabBar),
            ["tabBarItem"] = typeof(UITabBarItem),
            ["barButtonItem"] = typeof(UIBarButtonItem),
            ["wkWebView"] = typeof(WebKit.WKWebView),
            ["viewController"] = typeof(UIViewController),
            ["tableViewController"] = typeof(UITableViewController),
            ["navigationController"] = typeof(UINavigationController),
        };

        private readonly NSObject _owner;
        private readonly Dictionary<string, object> _objects = new();
        private readonly List<(object Source, XElement Connections)> _connections = new();
        private readonly List<UIView> _views = new();

        public NibLoader(NSObject owner)
        {
            _owner = owner;
        }

        /// <summary>Makes the objects of the elements (the owner for the File's Owner placeholder) and returns the top-level ones.</summary>
        public List<NSObject> Read(XElement objects)
        {
            var topLevel = new List<NSObject>();
            foreach (var element in objects?.Elements() ?? Enumerable.Empty<XElement>())
            {
                if (element.Name.LocalName == "placeholder")
                {
                    // Only the File's Owner placeholder is filled here. Any other placeholder
                    // makes nothing and gets no connections, while UIKit can take external objects
                    // from the instantiation options.
                    if ((string)element.Attribute("placeholderIdentifier") == "IBFilesOwner" && _owner is not null)
                        Take(element, _owner);
                    continue;
                }
                if (Make(element) is NSObject made)
                    topLevel.Add(made);
            }
            return topLevel;
        }

        /// <summary>Sets every outlet, then lets each view know it came from a nib.</summary>
        public void Finish()
        {
            foreach (var (source, connections) in _connections)
            {
                foreach (var outlet in connections.Elements("outlet"))
                {
                    if (_objects.TryGetValue((string)outlet.Attribute("destination") ?? string.Empty, out var target))
                        SetOutlet(source, (string)outlet.Attribute("property"), target);
                }
            }
            // Only views get AwakeFromNib here, while UIKit sends awakeFromNib to every object the
            // nib or scene made, including view controllers.
            foreach (var view in _views)
                view.AwakeFromNib();
        }

        private object Make(XElement element)
        {
            var customClass = (string)element.Attribute("customClass");
            var type = customClass is null ? Kinds.GetValueOrDefault(element.Name.LocalName) : FindClass(customClass);
            if (type is null)
                return null;
            var made = UINib.CreateObject(type);
            Take(element, made);
            return made;
        }

        /// <summary>Reads an element's values, subviews and items into the object, and notes its connections.</summary>
        private void Take(XElement element, object made)
        {
            var id = (string)element.Attribute("id");
            if (id is not null)
                _objects[id] = made;
            if (element.Element("connections") is XElement connections)
                _connections.Add((made, connections));
            if (made is UIView view)
                TakeView(element, view);
            if (made is UIBarItem item)
            {
                item.Title = (string)element.Attribute("title");
                item.Tag = (int?)element.Attribute("tag") ?? 0;
            }
            if (made is UIViewController controller)
            {
                // The controller's view is made and woken together with the controller here, while
                // UIKit loads a storyboard controller's view only when its View is first asked
                // for.
                foreach (var child in element.Elements().Where(e => (string)e.Attribute("key") == "view"))
                {
                    if (Make(child) is UIView root)
                        controller.StoryboardView = root;
                }
                if (element.Element("navigationItem") is XElement navigationItem)
                    controller.NavigationItem.Title = (string)navigationItem.Attribute("title");
            }
        }

        private void TakeView(XElement element, UIView view)
        {
            _views.Add(view);
            if (element.Elements("rect").FirstOrDefault(r => (string)r.Attribute("key") == "frame") is XElement frame)
                view.Frame = new CGRect((double?)frame.Attribute("x") ?? 0, (double?)frame.Attribute("y") ?? 0, (double?)frame.Attribute("width") ?? 0, (double?)frame.Attribute("height") ?? 0);
            view.Tag = (int?)element.Attribute("tag") ?? 0;
            view.Hidden = (string)element.Attribute("hidden") == "YES";
            if (view is UILabel label)
                label.Text = (string)element.Attribute("text");
            if (view is UIButton button)
            {
                foreach (var state in element.Elements("state").Where(s => (string)s.Attribute("key") == "normal" && s.Attribute("title") is not null))
                    button.SetTitle((string)state.Attribute("title"), UIControlState.Normal);
            }
            var content = element.Elements().FirstOrDefault(e => (string)e.Attribute("key") == "contentView");
            var container = view switch
            {
                UITableViewCell cell when content is not null => cell.ContentView,
                UICollectionViewCell cell when content is not null => cell.ContentView,
                _ => view,
            };
            if (content is not null)
                Take(content, container);
            foreach (var child in element.Element("subviews")?.Elements() ?? Enumerable.Empty<XElement>())
            {
                if (Make(child) is UIView subview)
                    container.AddSubview(subview);
            }
            RegisterPrototypes(element, view);
            if (view is UITabBar tabBar)
                tabBar.Items = (element.Element("items")?.Elements() ?? Enumerable.Empty<XElement>()).Select(Make).OfType<UITabBarItem>().ToArray();
            foreach (var constraint in element.Element("constraints")?.Elements("constraint") ?? Enumerable.Empty<XElement>())
            {
                // Only the constant is read here, so the items, attributes, relation, multiplier
                // and priority keep their defaults, while UIKit's nib loading sets them from the
                // element.
                var made = new NSLayoutConstraint { Constant = (nfloat)((double?)constraint.Attribute("constant") ?? 0) };
                Take(constraint, made);
                view.AddConstraint(made);
            }
        }

        /// <summary>
        /// Registers with a table or collection view the cells (and a collection's section header and footer) its element
        /// declares, by their reuse identifiers: each is made anew from its element when dequeued.
        /// </summary>
        private static void RegisterPrototypes(XElement element, UIView view)
        {
            Func<T> Maker<T>(XElement prototype) where T : class => () =>
            {
                var loader = new NibLoader(null);
                var made = loader.Make(prototype) as T;
                loader.Finish();
                return made;
            };
            IEnumerable<XElement> Declared(string container) => (element.Element(container)?.Elements() ?? Enumerable.Empty<XElement>()).Where(e => e.Attribute("reuseIdentifier") is not null);
            if (view is UITableView table)
            {
                foreach (var prototype in Declared("prototypes"))
                    table.RegisterPrototype(Maker<UITableViewCell>(prototype), (string)prototype.Attribute("reuseIdentifier"));
            }
            if (view is UICollectionView collection)
            {
                foreach (var prototype in Declared("cells"))
                    collection.RegisterPrototype(Maker<UICollectionReusableView>(prototype), (string)prototype.Attribute("reuseIdentifier"));
                foreach (var supplementary in element.Elements("collectionReusableView").Where(e => e.Attribute("reuseIdentifier") is not null))
                {
                    var kind = (string)supplementary.Attribute("key") == "sectionFooterView" ? "UICollectionElementKindSectionFooter" : "UICollectionElementKindSectionHeader";
                    collection.RegisterSupplementaryPrototype(Maker<UICollectionReusableView>(supplementary), kind, (string)supplementary.Attribute("reuseIdentifier"));
                }
            }
        }

        /// <summary>The managed class registered under the name (Register) or so named, in the loaded assemblies.</summary>
        private static Type FindClass(string name)
        {
            var types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(assembly =>
            {
                try
                {
                    return assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    return e.Types.Where(t => t is not null);
                }
            }).Where(t => typeof(NSObject).IsAssignableFrom(t) && !t.IsAbstract).ToList();
            // An unknown custom class throws here, while UIKit only logs an unknown class in the
            // Interface Builder file and makes an object of the element's own kind.
            return types.FirstOrDefault(t => t.GetCustomAttribute<RegisterAttribute>(false)?.Name == name)
                ?? types.FirstOrDefault(t => t.Name == name)
                ?? throw new InvalidOperationException($"Unknown class {name} in a nib or storyboard");
        }

        /// <summary>Sets the property (or field) the outlet names on the object.</summary>
        private static void SetOutlet(object source, string name, object target)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            for (var type = source.GetType(); type is not null; type = type.BaseType)
            {
                var property = type.GetProperty(name, flags | BindingFlags.DeclaredOnly) ?? (name == "view" ? type.GetProperty("View", flags | BindingFlags.DeclaredOnly) : null);
                if (property?.CanWrite == true)
                {
                    property.SetValue(source, target);
                    return;
                }
                var field = type.GetField(name, flags | BindingFlags.DeclaredOnly);
                if (field is not null)
                {
                    field.SetValue(source, target);
                    return;
                }
            }
            throw new InvalidOperationException($"{source.GetType().Name} has no outlet {name}");
        }
    }
}

namespace Foundation
{
    /// <summary>Marks a property a nib or storyboard outlet sets.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class OutletAttribute : ExportAttribute
    {
        public OutletAttribute()
        {
        }

        public OutletAttribute(string name) : base(name)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ActionAttribute : ExportAttribute
    {
        public ActionAttribute()
        {
        }

        public ActionAttribute(string selector) : base(selector)
        {
        }
    }
}
