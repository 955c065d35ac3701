using System.Reactive;
using Akavache;
using HSMetaDetector.Enums;
using HSMetaDetector.Views;
using ReactiveUI;
using Splat;
using Xamarin.Forms;

namespace HSMetaDetector.ViewModels
{
    /// <summary>
    /// Root view model for the app: the IScreen that holds the router. It registers itself and the
    /// pages of the view models in Splat's Locator.
    /// </summary>
    public class AppViewModel : ReactiveObject, IScreen
    {
        public RoutingState Router { get; }

        public AppViewModel()
        {
            Router = new RoutingState();
            Locator.CurrentMutable.RegisterConstant(this, typeof(IScreen));
            Locator.CurrentMutable.Register(() => new ClassSelectorPage(), typeof(IViewFor<ClassSelectorViewModel>));
            Locator.CurrentMutable.Register(() => new CardSelectorPage(), typeof(IViewFor<CardSelectorViewModel>));
        }
    }
}
