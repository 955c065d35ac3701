// Stand-in for ReactiveUI.XamForms' RoutedViewHost (ReactiveUI.XamForms is not served): a
// NavigationPage that follows the IScreen's router.
using System;
using System.Linq;
using Splat;
using Xamarin.Forms;

namespace ReactiveUI.XamForms
{
    public class RoutedViewHost : NavigationPage
    {
        public RoutingState Router { get; }

        public RoutedViewHost()
        {
            Router = Locator.Current.GetService<IScreen>().Router;
            Router.Navigate.Subscribe(viewModel => PushAsync(PageFor(viewModel)));
            Router.NavigateBack.Subscribe(_ => PopAsync());
            // A page that the user pops with back leaves the router's stack too.
            Popped += (sender, e) =>
            {
                var popped = (e.Page as IViewFor)?.ViewModel;
                if (popped != null && Router.NavigationStack.LastOrDefault() == popped)
                    Router.NavigationStack.RemoveAt(Router.NavigationStack.Count - 1);
            };
        }

        private Page PageFor(IRoutableViewModel viewModel)
        {
            var view = ViewLocator.Current.ResolveView(viewModel);
            view.ViewModel = viewModel;
            var page = (Page)view;
            page.Title = viewModel.UrlPathSegment;
            return page;
        }
    }
}
