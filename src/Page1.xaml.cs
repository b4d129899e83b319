/*
 * Hosts the inner frame: once loaded, it points the shared navigation service at that frame with a
 * slide transition, and its buttons navigate there.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace PageNavigation_SlideTransition
{
    public partial class Page1 : RadPage
    {
        private NavigationService service;

        public Page1()
        {
            InitializeComponent();
            this.Loaded += Page1_Loaded;
        }

        private void Page1_Loaded(object sender, RoutedEventArgs e)
        {
            service = NavigationService.GetNavigationService();
            service.Target = this.frame;
            service.Transition = new SlideTransition();
        }

        private void Button2_Click(object sender, RoutedEventArgs e)
        {
            // A new instance per click never equals the page being shown, so Begin runs a slide
            // rather than returning early.
            service.Navigate(new Page2());
        }

        private void Button3_Click(object sender, RoutedEventArgs e)
        {
            service.Navigate(new Page3());
        }
    }
}
