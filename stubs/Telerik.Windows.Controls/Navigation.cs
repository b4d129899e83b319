// Stand-in for the navigation classes of Telerik.Windows.Controls, written from what the app calls.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// What a page is to the navigation service.
    /// </summary>
    public interface IFrame
    {
    }

    /// <summary>
    /// Brings a page into the service's Target; a running one is stopped before the next begins.
    /// </summary>
    public interface ITransition
    {
        bool IsRunning { get; }

        void StopTransition();

        void Begin(IFrame page);
    }

    public class RadPage : UserControl, IFrame
    {
    }

    /// <summary>
    /// Holds a page rather than being one.
    /// </summary>
    public class RadFrame : ContentControl, IFrame
    {
    }

    /// <summary>
    /// A panel whose children lie over one another.
    /// </summary>
    public class RadFrameContainer : Panel
    {
    }

    /// <summary>
    /// The one navigation service of the whole app.
    /// </summary>
    public class NavigationService
    {
        private static readonly NavigationService Service = new NavigationService();

        public Panel Target { get; set; }

        public ITransition Transition { get; set; }

        public static NavigationService GetNavigationService() => Service;

        /// <summary>
        /// With no Transition the page replaces the Target's children; else a running transition
        /// is stopped and the page handed to Begin.
        /// </summary>
        public void Navigate(IFrame page)
        {
            if (this.Transition == null)
            {
                this.Target.Children.Clear();
                this.Target.Children.Add((UIElement)page);
                return;
            }

            if (this.Transition.IsRunning)
            {
                this.Transition.StopTransition();
            }

            this.Transition.Begin(page);
        }
    }
}
