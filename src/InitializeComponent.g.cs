// What the XAML build generates for the four .xaml files: the x:Name fields and InitializeComponent.
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace PageNavigation_SlideTransition
{
    public partial class App
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/PageNavigation_SlideTransition;component/App.xaml", UriKind.Relative));
        }
    }

    public partial class Page1
    {
        internal StackPanel LayoutRoot;
        internal RadFrameContainer frame;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/PageNavigation_SlideTransition;component/Page1.xaml", UriKind.Relative));
            this.LayoutRoot = (StackPanel)this.FindName("LayoutRoot");
            this.frame = (RadFrameContainer)this.FindName("frame");
        }
    }

    public partial class Page2
    {
        internal Grid LayoutRoot;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/PageNavigation_SlideTransition;component/Page2.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
        }
    }

    public partial class Page3
    {
        internal Grid LayoutRoot;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/PageNavigation_SlideTransition;component/Page3.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
        }
    }
}
