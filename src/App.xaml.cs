/*
 * Starts the app on a RoutedViewHost and routes it first to the class selector.
 */
using System;
using HSMetaDetector.ViewModels;
using ReactiveUI.XamForms;
using Xamarin.Forms;

namespace HSMetaDetector
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            var appViewModel = new AppViewModel();
            MainPage = new RoutedViewHost();
            // Execute returns a cold observable, so without Subscribe no navigation happens.
            appViewModel.Router.Navigate.Execute(new ClassSelectorViewModel()).Subscribe();
        }
    }
}
