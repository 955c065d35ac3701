/*
 * Lets the user pick a game class on a Xamarin.Forms page backed by a ClassSelectorViewModel. The
 * constructor creates the view model, and ReactiveUI copies it into BindingContext so XAML
 * bindings resolve against it. Each time the page appears, the view model's data load starts on a
 * thread-pool thread. Every class button handler goes through LoadCardSelectorView, which logs an
 * analytics event and then stores the chosen class on the view model.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using HSMetaDetector.Enums;
using ReactiveUI;
using HSMetaDetector.ViewModels;
using Microsoft.AppCenter.Analytics;
using System.Collections.Generic;

namespace HSMetaDetector
{
    public partial class ClassSelectorPage : ContentPage, IViewFor<ClassSelectorViewModel>, IActivatableView
    {
        /// <summary>
        /// Bindable backing store for ViewModel, with a null default and one-way binding.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(
            nameof(ViewModel),
            typeof(ClassSelectorViewModel),
            typeof(ClassSelectorPage),
            default(ClassSelectorViewModel),
            BindingMode.OneWay
        );

        public ClassSelectorViewModel ViewModel {
            get => (ClassSelectorViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        /// <summary>
        /// Untyped ReactiveUI access to ViewModel; assigning an object of any other type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel {
            get => ViewModel;
            set => ViewModel = (ClassSelectorViewModel)value;
        }

        public ClassSelectorPage()
		{
            // Setting ViewModel before InitializeComponent to fix a bug.
            // InitializeComponent must be called before bindings can bind correctly.
            ViewModel = new ClassSelectorViewModel();

            InitializeComponent();

            // WhenAnyValue emits the current ViewModel at once and again on each later change, so
            // BindingContext always follows it.
            this.WhenAnyValue(v => v.ViewModel)
               .BindTo(this, v => v.BindingContext);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Task.Run starts the load on the thread pool, and OnAppearing returns to its caller
            // at this await.
            await Task.Run(() => {
                return ViewModel.LoadAllDataAsync();
            });
        }

        void LoadCardSelectorView(HearthstoneClass hsClass) {
            // Track "Class Selected" event with the selected class.
            Analytics.TrackEvent("Class Selected", new Dictionary<string, string> {
                { "class", hsClass.ToString() }
            });
            // Set only after the event is tracked, so every selection is logged first.
            ViewModel.SelectedClass = hsClass;
        }

        /// <summary>
        /// The button handlers differ only in the enum value they pass.
        /// </summary>
        void OnDruidButtonClicked(object sender, EventArgs e)
        {
            LoadCardSelectorView(HearthstoneClass.DRUID);
        }

        void OnHunterButtonClicked(object sender, EventArgs e)
        {
            LoadCardSelectorView(HearthstoneClass.HUNTER);
        }

        void OnMageButtonClicked(object sender, EventArgs e)
        {
            LoadCardSelectorView(HearthstoneClass.MAGE);
        }

        void OnPaladinButtonClicked(object sender, EventArgs e)
        {
            LoadCardSelectorView(HearthstoneClass.PALADIN);
        }

        void OnPriestButtonClicked(object sender, EventArgs e)
        {
            LoadCardSelectorView(HearthstoneClass.PRIEST);
        }

        void OnRogueButtonClicked(object sender, EventArgs e)
        {
            LoadCardSelectorView(HearthstoneClass.ROGUE);
        }

        void OnShamanButtonClicked(object sender, EventArgs e)
        {
            LoadCardSelectorView(HearthstoneClass.SHAMAN);
        }

        void OnWarlockButtonClicked(object sender, EventArgs e)
        {
            LoadCardSelectorView(HearthstoneClass.WARLOCK);
        }

        void OnWarriorButtonClicked(object sender, EventArgs e)
        {
            LoadCardSelectorView(HearthstoneClass.WARRIOR);
        }
    }
}
