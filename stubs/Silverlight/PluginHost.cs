// Stand-in for the browser plug-in that hosts a Silverlight app in its web page: it starts the app
// at the plug-in's size, raises Loaded, runs the dispatcher, clicks buttons and prints the screen.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;

namespace System.Windows
{
    /// <summary>
    /// The plug-in: an exception out of Startup, Loaded, a click or a queued action goes to
    /// Application.UnhandledException, and one not marked Handled is thrown on.
    /// </summary>
    public class PluginHost
    {
        private readonly Application app;
        private readonly HashSet<FrameworkElement> loaded = new HashSet<FrameworkElement>();

        public PluginHost(Application app, double width, double height)
        {
            this.app = app;
            this.Guard(app.OnStartup);
            if (app.RootVisual is FrameworkElement root)
            {
                root.Width = width;
                root.Height = height;
            }

            this.Settle();
        }

        /// <summary>
        /// Raises Loaded once for each element new in the tree and runs the dispatcher's queue,
        /// until neither has anything left.
        /// </summary>
        public void Settle()
        {
            bool busy = true;
            while (busy)
            {
                busy = false;
                foreach (FrameworkElement element in this.Elements().ToList())
                {
                    if (this.loaded.Add(element))
                    {
                        busy = true;
                        this.Guard(element.OnLoaded);
                    }
                }

                Queue<Action> queue = Deployment.Current.Dispatcher.Queue;
                while (queue.Count > 0)
                {
                    busy = true;
                    this.Guard(queue.Dequeue());
                }
            }
        }

        /// <summary>
        /// Clicks the button with that caption and settles; false when no button has it.
        /// </summary>
        public bool Click(string caption)
        {
            Button button = this.Elements().OfType<Button>().FirstOrDefault(b => Equals(b.Content, caption));
            if (button == null)
            {
                return false;
            }

            this.Guard(button.OnClick);
            this.Settle();
            return true;
        }

        /// <summary>
        /// The page closes.
        /// </summary>
        public void Close() => this.app.OnExit();

        /// <summary>
        /// The screen: one line an element, indented by depth, with its type, name, caption, actual
        /// size, X and clip size.
        /// </summary>
        public void Print(TextWriter writer)
        {
            foreach ((FrameworkElement element, int depth) in this.Tree())
            {
                string line = new string(' ', 2 * depth) + element.GetType().Name + (element.Name != null ? " " + element.Name : "");
                if (element is Button button)
                {
                    line += " \"" + button.Content + "\"";
                }

                line += $" {element.ActualWidth}x{element.ActualHeight}";
                if (element.RenderTransform != null)
                {
                    line += " X=" + element.RenderTransform.X;
                }

                if (element.Clip != null)
                {
                    line += $" clip {element.Clip.Rect.Width}x{element.Clip.Rect.Height}";
                }

                writer.WriteLine(line);
            }
        }

        private IEnumerable<(FrameworkElement Element, int Depth)> Tree() => ((FrameworkElement)this.app.RootVisual).Tree(0);

        private IEnumerable<FrameworkElement> Elements() => this.Tree().Select(item => item.Element);

        private void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                var args = new ApplicationUnhandledExceptionEventArgs(exception, false);
                this.app.OnUnhandledException(args);
                if (!args.Handled)
                {
                    throw;
                }
            }
        }
    }
}
