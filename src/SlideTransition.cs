/*
 * Animates a horizontal slide between pages inside the navigation service's target panel. Begin
 * finds the page already shown, places the incoming page at index 0 and the outgoing page at index
 * 1, then builds a storyboard through GetStoryboard and SetDoubleAnimation that moves both pages
 * left. When it completes, Sb_Completed removes the outgoing page and clears IsRunning.
 * CurrentStoryboard holds only the latest storyboard, which StopTransition and the completion
 * check act on.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;

namespace PageNavigation_SlideTransition
{
    public class SlideTransition : ITransition
    {
        private Control newPage;
        private Control currentPage;
        /// <summary>
        /// Length of each slide: one second unless the second constructor supplies another value.
        /// </summary>
        TimeSpan timeDuration = new TimeSpan(0, 0, 1);

        private Storyboard currentAnimation;
        private bool isRunning;

        /// <summary>
        /// Default constructor where the transition will take 1 second
        /// </summary>
        public SlideTransition()
        {
        }

        /// <summary>
        /// Constructor with the transition duration.
        /// </summary>
        public SlideTransition(TimeSpan duration)
        {
            this.timeDuration = duration;
            this.IsRunning = false;

        }

        /// <summary>
        /// The transition storyboard
        /// </summary>
        public Storyboard CurrentStoryboard { get { return currentAnimation; } set { currentAnimation = value; } }

        public bool IsRunning { get { return isRunning; } set { isRunning = value; } }

        public void StopTransition()
        {
            if (this.CurrentStoryboard != null)
                this.CurrentStoryboard.Stop();
        }

        /// <summary>
        /// Begins the transition
        /// </summary>
        public void Begin(IFrame page)
        {

            // The panel is read from the shared service on every call, so it is whatever Target
            // was last set to, such as Page1's frame.
            Panel container = NavigationService.GetNavigationService().Target;
            IFrame currentContainerPage = null;
            //make sure that we find the real page instance, not the container
            if (container.Children.Count != 0)
            {
                currentContainerPage = container.Children[0] as IFrame;
                // A RadFrame in the panel counts as no page, which leaves currentPage null and
                // skips the animation below.
                if (currentContainerPage is RadFrame)
                    currentContainerPage = null;
            }

            IsRunning = true;
            this.newPage = page as Control;
            this.currentPage = currentContainerPage as Control;

            // The incoming page goes in first so it sits at index 0, and GetStoryboard depends on
            // that order.
            container.Children.Clear();
            container.Children.Add(newPage);

            // Navigating to the page already shown just re-adds it and lays out again, with no
            // storyboard.
            if (currentPage == newPage)
            {
                container.Children.Clear();
                container.Children.Add(newPage);
                container.UpdateLayout();
                return;
            }

            // With no previous page, as on the first navigation, the incoming page simply appears.
            if (currentPage != null)
            {
                // Clears any transform left from an earlier slide, since GetStoryboard attaches a
                // fresh one. Added second, the page sits at index 1 and draws above the incoming
                // page.
                currentPage.RenderTransform = null;
                container.Children.Add(currentPage);
                // Layout runs now so that the ActualWidth and ActualHeight values read below and
                // in GetStoryboard are current.
                container.UpdateLayout();

                //// Create Slide Animation 
                Storyboard slideAnimation = GetStoryboard(container);
                this.CurrentStoryboard = slideAnimation;


                // An incoming page that has not been measured reports zero height. The panel is
                // then given twice the outgoing page's height, so 300 becomes 600.
                if (newPage.ActualHeight == 0)
                {
                    container.Height = currentPage.ActualHeight * 2;
                }

                // The clip matches the outgoing page's bounds, so content slid past the edges is
                // hidden.
                container.Clip = new RectangleGeometry
                {
                    Rect = new Rect(0, 0, currentPage.ActualWidth, currentPage.ActualHeight),
                };

                slideAnimation.Completed += Sb_Completed;
                slideAnimation.Begin();
            }


        }

        /// <summary>
        /// Removes the outgoing page only for the latest slide while both pages are still present, so
        /// a container already changed by another navigation is left as is.
        /// </summary>
        void Sb_Completed(object sender, EventArgs e)
        {
            Panel container = NavigationService.GetNavigationService().Target;

            if (sender == this.CurrentStoryboard && container.Children.Count == 2)
            {
                container.Children.Remove(this.currentPage);
            }


            // IsRunning is cleared on every completion, including one raised by an older
            // storyboard.
            container.UpdateLayout();

            IsRunning = false;
        }


        /// <summary>
        /// Returns a storyboard used for the animation.
        /// </summary>
        private Storyboard GetStoryboard(Panel container)
        {

            // Sizes come from the panel rather than the pages, so both pages move by the panel's
            // width.
            double height = container.ActualHeight;
            double width = container.ActualWidth;
            TranslateTransform topTransform = null;
            TranslateTransform bottomTransform = null;

            // Index 1 holds the outgoing page and index 0 the incoming one, in the order Begin
            // added them.
            FrameworkElement outgoingPage = (FrameworkElement)container.Children[1];
            FrameworkElement incomingPage = (FrameworkElement)container.Children[0];

            if (topTransform == null)
            {
                topTransform = new TranslateTransform();
                outgoingPage.RenderTransform = topTransform;
            }

            if (bottomTransform == null)
            {
                bottomTransform = new TranslateTransform();
                incomingPage.RenderTransform = bottomTransform;
            }

            Storyboard slideAnimation = new Storyboard();
            slideAnimation.Duration = timeDuration;

            SetDoubleAnimation(slideAnimation, topTransform, bottomTransform, height, width);
            return slideAnimation;
        }

        /// <summary>
        /// Sets up the transition
        /// </summary>
        private void SetDoubleAnimation(Storyboard slideAnimation, TranslateTransform topTransform, TranslateTransform bottomTransform, double height, double width)
        {
            //DoubleAnimation for the X translation
            DoubleAnimation da1 = new DoubleAnimation();
            DoubleAnimation da2 = new DoubleAnimation();

            // Gives the outgoing page its final offset directly. While the storyboard runs, the
            // animation's values drive X instead.
            topTransform.X = -width;


            da1.Duration = timeDuration;
            // With width 800, the outgoing page moves from -400 to -800 while the incoming page
            // moves from 400 to 0. Both run for the same duration, so they stay exactly one width
            // apart, edge to edge.
            da1.From = -width / 2;
            da1.To = -width;

            da2.Duration = timeDuration;
            da2.From = width / 2;
            da2.To = 0;


            slideAnimation.Children.Add(da1);
            slideAnimation.Children.Add(da2);


            // Each animation drives the X of its own transform. The storyboard's Duration equals
            // theirs, so Completed fires once both have finished.
            Storyboard.SetTarget(da1, topTransform);
            Storyboard.SetTargetProperty(da1, new PropertyPath("X"));

            Storyboard.SetTarget(da2, bottomTransform);
            Storyboard.SetTargetProperty(da2, new PropertyPath("X"));
        }
    }
}
