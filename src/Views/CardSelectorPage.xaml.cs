/*
 * A tabbed Xamarin.Forms page shows card lists for a CardSelectorViewModel and forwards list taps
 * to it. The view model lives in a bindable property, and a ReactiveUI subscription made in the
 * constructor copies it into BindingContext so that XAML bindings follow it. Tapping a potential
 * card clears the selection and marks that card as played; tapping a played card only clears the
 * selection.
 */
using System;

using HSMetaDetector.ViewModels;
using HSMetaDetector.Models;
using ReactiveUI;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HSMetaDetector.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardSelectorPage : TabbedPage, IViewFor<CardSelectorViewModel>, IActivatableView
    {
        private BindableProperty ViewModelPoperty =
            BindableProperty.Create(nameof(ViewModel), typeof(CardSelectorViewModel), typeof(CardSelectorPage), default(CardSelectorViewModel), defaultBindingMode: BindingMode.OneWay);

        public CardSelectorPage()
        {
            InitializeComponent();

            // InitializeComponent must run first so that the XAML elements exist before each
            // ViewModel value, including the initial null, reaches BindingContext.
            this.WhenAnyValue(v => v.ViewModel)
                .BindTo(this, v => v.BindingContext);
        }

        void OnPotentialCardSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }
            try
            {
                var card = (PotentialCard)e.SelectedItem;
                var cardId = card.Id;
                var view = (ListView)sender;
                // Clearing the selection raises this handler again with a null item, which the
                // early return absorbs, and it lets the same card be tapped again.
                view.SelectedItem = null;

                this.ViewModel.MarkCardAsPlayed(cardId);
            }
            catch (Exception)
            {
                // Any exception, such as a failed cast, ends the handler without marking the card.
                return;
            }
        }

        void OnPlayedCardSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }
            try
            {
                var view = (ListView)sender;
                view.SelectedItem = null;
            }
            catch (Exception)
            {
                return;
            }
        }


        #region IViewFor
        public CardSelectorViewModel ViewModel
        {
            get => (CardSelectorViewModel)GetValue(ViewModelPoperty);
            set => SetValue(ViewModelPoperty, value);
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            // An object of another type throws InvalidCastException here.
            set => ViewModel = (CardSelectorViewModel)value;
        }
        #endregion
    }
}
