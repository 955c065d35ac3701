using System.Reactive;
using Akavache;
using HSMetaDetector.Enums;
using ReactiveUI;
using Splat;
using Xamarin.Forms;

namespace HSMetaDetector.ViewModels
{
    /// <summary>
    /// Root view model for the app; it holds no state or behaviour of its own.
    /// </summary>
    public class AppViewModel : ReactiveObject
    {
        public AppViewModel()
        {
        }
    }
}
