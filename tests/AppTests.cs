using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using PageNavigation_SlideTransition;
using Telerik.Windows.Controls;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The service, Application.Current and the dispatcher are shared by the process, so every
    /// test stays in this one class and starts the real App through the host, as the example does.
    /// </summary>
    public class AppTests
    {
        private readonly NavigationService service = NavigationService.GetNavigationService();

        /// <summary>
        /// Each test is a new page, so no transition is left from the one before.
        /// </summary>
        public AppTests()
        {
            this.service.Transition = null;
        }

        [Fact]
        public void StartShowsPage1AndTargetsItsFrameWithASlide()
        {
            var app = new App();
            new PluginHost(app, 400, 300);

            var page1 = Assert.IsType<Page1>(Assert.Single(Assert.IsType<RadFrameContainer>(app.RootVisual).Children));
            Assert.Same(page1.FindName("frame"), this.service.Target);
            Assert.IsType<SlideTransition>(this.service.Transition);
        }

        [Fact]
        public void ButtonsNavigateAndTheSecondPageSlidesIn()
        {
            var host = new PluginHost(new App(), 500, 300);
            Panel frame = this.service.Target;
            var slide = (SlideTransition)this.service.Transition;

            host.Click("Page 2");
            var page2 = Assert.IsType<Page2>(Assert.Single(frame.Children));
            host.Click("Page 3");

            var animations = slide.CurrentStoryboard.Children;
            Assert.Equal((-250, -500), (animations[0].From, animations[0].To));
            Assert.Equal((250, 0), (animations[1].From, animations[1].To));
            Assert.Equal((500, 300), (frame.Clip.Rect.Width, frame.Clip.Rect.Height));
            Assert.IsType<Page3>(Assert.Single(frame.Children));
            Assert.Equal(-500, page2.RenderTransform.X);
            Assert.False(slide.IsRunning);
        }

        [Fact]
        public void AnErrorInAHandlerIsHandledAndReportedToThePage()
        {
            var host = new PluginHost(new App(), 400, 300);
            var page = new StringWriter();
            Console.SetError(page);
            this.service.Transition = new FaultyTransition();

            host.Click("Page 2");

            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application a 'quoted' fault", page.ToString());
        }

        [Fact]
        public void SlideBranches()
        {
            var host = new PluginHost(new App(), 400, 300);
            Panel frame = this.service.Target;
            var slide = (SlideTransition)this.service.Transition;
            host.Click("Page 2");
            host.Click("Page 3");
            var page3 = frame.Children[0];
            var storyboard = slide.CurrentStoryboard;

            // The page already shown is put back without a slide.
            this.service.Navigate((IFrame)page3);
            Assert.Same(page3, Assert.Single(frame.Children));
            Assert.Same(storyboard, slide.CurrentStoryboard);

            // A RadFrame at index 0 is no outgoing page.
            frame.Children.Clear();
            frame.Children.Add(new RadFrame());
            this.service.Navigate(new Page2());
            Assert.IsType<Page2>(Assert.Single(frame.Children));
            Assert.Same(storyboard, slide.CurrentStoryboard);

            // A slide stopped before the queue runs leaves both pages; its length is the one given.
            this.service.Transition = slide = new SlideTransition(TimeSpan.FromSeconds(2));
            this.service.Navigate(new Page3());
            slide.StopTransition();
            host.Settle();
            Assert.Equal(2, frame.Children.Count);
            Assert.Equal(TimeSpan.FromSeconds(2), slide.CurrentStoryboard.Duration);

            // A slide begun over one not stopped keeps its outgoing page when the first completes.
            slide.Begin(new Page2());
            int during = 0;
            slide.CurrentStoryboard.Completed += (sender, e) => during = frame.Children.Count;
            slide.Begin(new Page3());
            host.Settle();
            Assert.Equal(2, during);
        }

        private class FaultyTransition : ITransition
        {
            public bool IsRunning => false;

            public void StopTransition()
            {
            }

            public void Begin(IFrame page) => throw new InvalidOperationException("a \"quoted\" fault");
        }
    }
}
