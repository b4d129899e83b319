/*
 * Code-behind for a navigation target page that only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;

namespace PageNavigation_SlideTransition
{
    public partial class Page3 : RadPage
    {
        public Page3()
        {

            InitializeComponent();
        }
    }
}
