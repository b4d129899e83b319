/*
 * Code-behind for a page that does nothing beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace PageNavigation_SlideTransition
{
    public partial class Page2 : RadPage
    {
        public Page2()
        {
            InitializeComponent();
        }
    }
}
