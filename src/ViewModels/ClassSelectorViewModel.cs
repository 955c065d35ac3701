/*
 * Drives the class picker: LoadAllDataAsync restores the wild-deck setting, then gets the card and
 * deck files from the local cache or the API, refills CardSet and Decks in place, and steps
 * ProgressBarValue from 0 to 1. Setting SelectedClass to any class other than NONE runs
 * ShowCardSelector, which navigates to a CardSelectorViewModel given those lists and the wild
 * setting, then resets the selection. Each later change to IncludeWildDecks is written to the user
 * cache under the same key that loading reads.
 */
using Akavache;
using HSMetaDetector.Enums;
using HSMetaDetector.Interfaces;
using HSMetaDetector.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Polly;
using ReactiveUI;
using Refit;
using Splat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace HSMetaDetector.ViewModels
{
    public class ClassSelectorViewModel : ReactiveObject, IRoutableViewModel
    {
        public string UrlPathSegment => "Select A Class";
        /// <summary>
        /// The address of the app's API, which LoadCards and LoadDecks read.
        /// </summary>
        public static string ApiAddress { get; set; } = "http://api.cardstats.example";
        public IScreen HostScreen { get; set; }
        /// <summary>
        /// The same list instances are handed to each CardSelectorViewModel; UpdateCardList and
        /// UpdateDeckList clear and refill them rather than replacing them.
        /// </summary>
        private List<CardDTO> cardSet { get; set; }
        public List<CardDTO> CardSet { get { return cardSet; } set { this.cardSet = value; } }
        private List<DeckDTO> decks { get; set; }
        public List<DeckDTO> Decks { get { return decks; } set { this.decks = value; } }

        private HearthstoneClass selectedClass;
        public HearthstoneClass SelectedClass
        {
            get { return selectedClass; }
            set
            {
                this.RaiseAndSetIfChanged(ref selectedClass, value);
            }
        }

        private bool includeWildDecks;

        public bool IncludeWildDecks
        {
            get { return includeWildDecks; }
            set { this.RaiseAndSetIfChanged(ref includeWildDecks, value); }
        }

        private bool isLoading;
        public bool IsLoading
        {
            get { return isLoading; }
            set { this.RaiseAndSetIfChanged(ref isLoading, value); }
        }

        private double progressBarValue;
        public double ProgressBarValue
        {
            get { return progressBarValue; }
            set { this.RaiseAndSetIfChanged(ref progressBarValue, value); }
        }

        public ReactiveCommand<HearthstoneClass, Unit> ShowCardSelector { get; set; }
        public ReactiveCommand<bool, Unit> UpdateIncludeWildDeckSetting { get; set; }

        public ClassSelectorViewModel()
        {
            // Starts true so the view shows loading until LoadAllDataAsync sets it false.
            this.IsLoading = true;
            this.SelectedClass = HearthstoneClass.NONE;
            // Resolved from Splat's locator, so an IScreen must be registered before this view
            // model is built.
            HostScreen = Splat.Locator.Current.GetService<IScreen>();
            Decks = new List<DeckDTO>();
            CardSet = new List<CardDTO>();
            this.ShowCardSelector = ReactiveCommand.CreateFromTask<HearthstoneClass>(async selectedClass =>
            {
                await HostScreen.Router.Navigate.Execute(new CardSelectorViewModel(selectedClass, Decks, CardSet, IncludeWildDecks));
                // Back to NONE after navigation, so choosing the same class again is a change and
                // fires once more; the Where filter ignores the NONE value.
                this.SelectedClass = HearthstoneClass.NONE;
            });
            UpdateIncludeWildDeckSetting = ReactiveCommand.CreateFromTask(async (bool newValue)
                =>
            {
                await this.SaveShowWildDecksSetting(newValue);
            });
            // Any pick other than NONE runs ShowCardSelector with the picked class as its
            // parameter.
            this.WhenAnyValue(vm => vm.SelectedClass)
                .Where(p => p != HearthstoneClass.NONE)
                .InvokeCommand(ShowCardSelector);

            // WhenAnyValue also emits the current value when it subscribes; that one is skipped,
            // so only a changed value, the loaded one too, is saved.
            this.WhenAnyValue(vm => vm.IncludeWildDecks).Skip(1)
                .InvokeCommand(UpdateIncludeWildDeckSetting);
        }

        public async Task SaveShowWildDecksSetting(bool value)
        {
            // UserAccount cache, key IncludeWildDecks; LoadAllDataAsync reads the same key.
            await BlobCache.UserAccount.InsertObject<bool>("IncludeWildDecks", value);
        }

        public async Task<CardFileDTO> LoadCards()
        {
            IsLoading = true;
            // A new Refit client per call, using Newtonsoft.Json to read the response.
            var api = RestService.For<IHSMetaDetectorAPI>(ApiAddress, new RefitSettings(new NewtonsoftJsonContentSerializer()));
            try
            {
                // Up to three retries one second apart, four tries in all. The async policy awaits
                // each try, so a request that fails is tried again.
                return await Policy.Handle<Exception>().WaitAndRetryAsync(new[] { TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1) }).ExecuteAsync(() => api.GetCards());
            }
            catch (Exception e)
            {
                Analytics.TrackEvent("Failed to load cards.", new Dictionary<string, string>()
                {
                    {  "Message", e.Message }
                });
                // Logs the message and rethrows, so GetOrFetchObject fails too and
                // LoadAllDataAsync logs a second event with the same name.
                throw e;
            }
        }

        public async Task<DeckFileDTO> LoadDecks()
        {
            IsLoading = true;
            var api = RestService.For<IHSMetaDetectorAPI>(ApiAddress, new RefitSettings(new NewtonsoftJsonContentSerializer()));
            try
            {
                // Same policy as LoadCards, applied to the deck request.
                return await Policy.Handle<Exception>().WaitAndRetryAsync(new[] { TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1) }).ExecuteAsync(() => api.GetDecks());
            }
            catch (Exception e)
            {
                Analytics.TrackEvent("Failed to load decks.", new Dictionary<string, string>()
                {
                    {  "Message", e.Message }
                });
                throw e;
            }
        }

        public async Task LoadAllDataAsync()
        {
            try
            {
                // Akavache throws KeyNotFoundException when the key was never saved, so a first
                // run falls back to including wild decks.
                var includeWildDecks = await BlobCache.UserAccount.GetObject<bool>("IncludeWildDecks");
                IncludeWildDecks = includeWildDecks;
            }
            catch (KeyNotFoundException)
            {
                IncludeWildDecks = true;
            }

            ProgressBarValue = 0;

            try
            {
                // Returns the cached card file unless it is missing or expired; otherwise
                // LoadCards runs and its result is stored with an expiry two hours from now.
                var cards = await BlobCache.LocalMachine.GetOrFetchObject<CardFileDTO>("CardFile", () => LoadCards(), DateTimeOffset.Now.AddHours(2));
                ProgressBarValue = .25;
                UpdateCardList(cards.Cards);

            }
            catch (Exception e)
            {
                // A failed card load is only logged: CardSet keeps its old contents and the deck
                // load still runs.
                Analytics.TrackEvent("Failed to load cards.", new Dictionary<string, string>()
                {
                    {  "Message", e.Message }
                });
            }

            ProgressBarValue = .50;

            try
            {
                // Same cache-or-fetch as the cards, under its own key and two-hour expiry.
                var decks = await BlobCache.LocalMachine.GetOrFetchObject<DeckFileDTO>("DeckFile", () => LoadDecks(), DateTimeOffset.Now.AddHours(2));
                ProgressBarValue = .75;

                UpdateDeckList(decks.Decks);
            }
            catch (Exception e)
            {
                Analytics.TrackEvent("Failed to load decks.", new Dictionary<string, string>()
                {
                    {  "Message", e.Message }
                });
            }

            // Reached even when either load failed, so loading ends with the bar full even if a
            // file is missing.
            ProgressBarValue = 1;
            this.IsLoading = false;
        }

        /// <summary>
        /// Replaces the contents of the shared list; a null argument makes AddRange throw
        /// ArgumentNullException, which the caller's catch logs after the list has been cleared.
        /// </summary>
        public void UpdateDeckList(List<DeckDTO> decks)
        {
            this.Decks.Clear();
            this.Decks.AddRange(decks);
        }

        /// <summary>
        /// Same in-place refill for the card list.
        /// </summary>
        public void UpdateCardList(List<CardDTO> cards)
        {
            this.CardSet.Clear();
            this.CardSet.AddRange(cards);
        }
    }
}
