// Stand-in for the Silverlight runtime: only the members that the app and its generated half
// call, in their plainest form. PluginHost.cs does the browser plug-in's part.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public Application() => Current = this;

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnStartup() => this.Startup?.Invoke(this, new StartupEventArgs());

        internal void OnExit() => this.Exit?.Invoke(this, EventArgs.Empty);

        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e) => this.UnhandledException?.Invoke(this, e);

        /// <summary>
        /// Builds the XAML named "/Assembly;component/File" (a resource of that assembly) under
        /// the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            using (Stream stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            {
                Fill(component, XElement.Load(stream), component);
            }
        }

        /// <summary>
        /// x:Name sets Name, an event's name hooks the component's method, any other attribute sets
        /// that property; a child element goes into Children or Content, a property element is
        /// passed over.
        /// </summary>
        private static void Fill(object target, XElement element, object component)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration || attribute.Name == XName.Get("Class", "http://schemas.microsoft.com/winfx/2006/xaml"))
                {
                    continue;
                }

                string name = attribute.Name.LocalName;
                EventInfo handler = target.GetType().GetEvent(name);
                if (handler != null)
                {
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                }
                else
                {
                    PropertyInfo property = target.GetType().GetProperty(name);
                    property.SetValue(target, Convert.ChangeType(attribute.Value, property.PropertyType, CultureInfo.InvariantCulture));
                }
            }

            foreach (XElement child in element.Elements().Where(e => !e.Name.LocalName.Contains('.')))
            {
                string ns = child.Name.NamespaceName;
                Type type = ns.StartsWith("clr-namespace:")
                    ? Assembly.Load(ns.Split("assembly=")[1]).GetType(ns.Substring(14, ns.IndexOf(';') - 14) + "." + child.Name.LocalName)
                    : typeof(Panel).Assembly.GetType("System.Windows.Controls." + child.Name.LocalName);
                object item = Activator.CreateInstance(type);
                Fill(item, child, component);
                if (target is Panel panel)
                {
                    panel.Children.Add((UIElement)item);
                }
                else
                {
                    ((ContentControl)target).Content = item;
                }
            }
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            this.ExceptionObject = ex;
            this.Handled = handled;
        }

        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public struct Rect
    {
        /// <summary>
        /// This constructor drops x and y, so a Rect here keeps only its size, unlike Silverlight's
        /// Rect, which also keeps X and Y.
        /// </summary>
        public Rect(double x, double y, double width, double height)
        {
            this.Width = width;
            this.Height = height;
        }

        public double Width { get; }

        public double Height { get; }
    }

    public class PropertyPath
    {
        public PropertyPath(string path) => this.Path = path;

        public string Path { get; }
    }

    public class UIElement
    {
        /// <summary>
        /// Set by Children and Content; layout takes the parent's size from it.
        /// </summary>
        internal FrameworkElement Parent;

        public TranslateTransform RenderTransform { get; set; }

        public RectangleGeometry Clip { get; set; }

        /// <summary>
        /// Sizes are worked out when read.
        /// </summary>
        public void UpdateLayout()
        {
        }
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }

        public double Width { get; set; } = double.NaN;

        public double Height { get; set; } = double.NaN;

        /// <summary>
        /// The element's own Width when set, else its parent's.
        /// </summary>
        public double ActualWidth => double.IsNaN(this.Width) ? this.Parent?.ActualWidth ?? 0 : this.Width;

        public double ActualHeight => double.IsNaN(this.Height) ? this.Parent?.ActualHeight ?? 0 : this.Height;

        public event RoutedEventHandler Loaded;

        internal void OnLoaded() => this.Loaded?.Invoke(this, new RoutedEventArgs());

        internal virtual IEnumerable<FrameworkElement> Kids => Enumerable.Empty<FrameworkElement>();

        /// <summary>
        /// This element and all below it, each with its depth.
        /// </summary>
        internal IEnumerable<(FrameworkElement Element, int Depth)> Tree(int depth)
            => this.Kids.SelectMany(kid => kid.Tree(depth + 1)).Prepend((this, depth));

        public object FindName(string name)
            => this.Tree(0).Select(item => item.Element).FirstOrDefault(element => element.Name == name);
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
    }

    public class ContentControl : Control
    {
        private object content;

        public object Content
        {
            get
            {
                return this.content;
            }

            set
            {
                this.content = value;
                if (value is UIElement element)
                {
                    element.Parent = this;
                }
            }
        }

        internal override IEnumerable<FrameworkElement> Kids => new[] { this.content }.OfType<FrameworkElement>();
    }

    public class UserControl : ContentControl
    {
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void OnClick() => this.Click?.Invoke(this, new RoutedEventArgs());
    }

    public class Panel : FrameworkElement
    {
        public Panel() => this.Children = new UIElementCollection(this);

        public UIElementCollection Children { get; }

        internal override IEnumerable<FrameworkElement> Kids => this.Children.OfType<FrameworkElement>();
    }

    /// <summary>
    /// A panel's children; each knows the panel as its parent while it is in it.
    /// </summary>
    public class UIElementCollection : Collection<UIElement>
    {
        private readonly FrameworkElement owner;

        internal UIElementCollection(FrameworkElement owner) => this.owner = owner;

        protected override void InsertItem(int index, UIElement item)
        {
            item.Parent = this.owner;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (UIElement item in this)
            {
                item.Parent = null;
            }

            base.ClearItems();
        }
    }

    public class StackPanel : Panel
    {
    }

    public class Grid : Panel
    {
    }
}

namespace System.Windows.Media
{
    public class TranslateTransform
    {
        public double X { get; set; }
    }

    public class RectangleGeometry
    {
        public Rect Rect { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    /// <summary>
    /// Sets each animation's property to From at once; the dispatcher's next step sets To and
    /// raises Completed, unless Stop came first.
    /// </summary>
    public class Storyboard
    {
        private bool running;

        /// <summary>
        /// Duration is only stored here and never read; the animation jumps in one dispatcher step
        /// whatever its length, unlike Silverlight, where a storyboard runs over its duration.
        /// </summary>
        public TimeSpan Duration { get; set; }

        public List<DoubleAnimation> Children { get; } = new List<DoubleAnimation>();

        public event EventHandler Completed;

        public static void SetTarget(DoubleAnimation animation, object target) => animation.Target = target;

        public static void SetTargetProperty(DoubleAnimation animation, PropertyPath path) => animation.TargetProperty = path;

        public void Begin()
        {
            this.running = true;
            this.Children.ForEach(animation => animation.Apply(animation.From));
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (this.running)
                {
                    this.running = false;
                    this.Children.ForEach(animation => animation.Apply(animation.To));
                    this.Completed?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        /// <summary>
        /// Stop only cancels the queued step, so the properties keep their From values, unlike
        /// Silverlight, where Stop returns the animated properties to the values they had before
        /// Begin.
        /// </summary>
        public void Stop() => this.running = false;
    }

    public class DoubleAnimation
    {
        internal object Target;

        internal PropertyPath TargetProperty;

        public TimeSpan Duration { get; set; }

        public double? From { get; set; }

        public double? To { get; set; }

        internal void Apply(double? value)
        {
            if (value != null)
            {
                this.Target.GetType().GetProperty(this.TargetProperty.Path).SetValue(this.Target, value.Value);
            }
        }
    }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// Queues actions; the plug-in host runs them in order.
    /// </summary>
    public class Dispatcher
    {
        internal readonly Queue<Action> Queue = new Queue<Action>();

        /// <summary>
        /// BeginInvoke returns nothing in this stub, unlike Silverlight, which returns a
        /// DispatcherOperation, and the action runs only when PluginHost.Settle drains the queue.
        /// </summary>
        public void BeginInvoke(Action a) => this.Queue.Enqueue(a);
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    /// <summary>
    /// There is no script engine here: Eval writes the script to standard error, where the page
    /// would show the error.
    /// </summary>
    public class HtmlWindow
    {
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}
