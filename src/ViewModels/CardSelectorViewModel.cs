/*
 * Tracks the cards an opponent plays and narrows the decks and cards they may still hold. The
 * constructor keeps only the decks of one class, and only standard-format decks unless wild decks
 * are included, then fills PotentialCards from every card in those decks. Each call to
 * MarkCardAsPlayed records the card in PlayedCards and filters Decks down to those holding every
 * played card in the needed quantity. It then prunes and recounts PotentialCards and refreshes
 * both message strings. Within this class, Decks is only reassigned to subsets of itself after
 * construction, so potential cards are only removed, never added back.
 */
using Splat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using Xamarin.Forms;
using HSMetaDetector.Models;
using Akavache;
using System.Reactive.Disposables;
using Polly;
using HSMetaDetector.Enums;
using Refit;
using Microsoft.AppCenter;
using HSMetaDetector.Comparers;

namespace HSMetaDetector.ViewModels
{
    public class CardSelectorViewModel : ReactiveObject, IRoutableViewModel, IEnableLogger
    {
        private ReactiveList<PlayedCard> _playedCards;
        private ReactiveList<PotentialCard> _potentialCards;
        private string _potentialCardsMessage;
        private string _playedCardsMessage;

        /// <summary>
        /// Set while MarkCardAsPlayed runs, so a call that arrives during another one returns at
        /// once instead of editing the lists midway.
        /// </summary>
        private bool _locked = false;

        /// <summary>
        /// Builds the title from the class and the format choice, for example the class name
        /// followed by STANDARD DECKS when wild decks are excluded.
        /// </summary>
        public string UrlPathSegment { get { return string.Format("{0} {1}", this.CurrentClass.ToString(), this.IncludeWildDecks == true ? "STANDARD & WILD DECKS" : "STANDARD DECKS"); } }

        public IScreen HostScreen { get; set; }
        public HearthstoneClass CurrentClass { get; private set; }
        public List<DeckDTO> Decks { get; set; }
        public ReactiveList<PlayedCard> PlayedCards { get => _playedCards; set => this.RaiseAndSetIfChanged(ref _playedCards, value); }
        public ReactiveList<PotentialCard> PotentialCards { get => _potentialCards; set => this.RaiseAndSetIfChanged(ref _potentialCards, value); }
        public List<CardDTO> AllCards { get; set; }
        public bool IncludeWildDecks { get; set; }
        public string PotentialCardsMessage { get => _potentialCardsMessage; set => this.RaiseAndSetIfChanged(ref _potentialCardsMessage, value); }
        public string PlayedCardsMessage { get => _playedCardsMessage; set => this.RaiseAndSetIfChanged(ref _playedCardsMessage, value); }

        public CardSelectorViewModel(HearthstoneClass currentClass, List<DeckDTO> allDecks, List<CardDTO> allCards, bool includeWildDecks)
        {
            CurrentClass = currentClass;
            // Resolves the IScreen that AppViewModel registers as a constant in Locator.
            HostScreen = Locator.Current.GetService<IScreen>();
            AllCards = allCards;
            PlayedCards = new ReactiveList<PlayedCard>();
            PotentialCards = new ReactiveList<PotentialCard>();
            IncludeWildDecks = includeWildDecks;
            Decks = allDecks.Where(o => o.DeckClass == CurrentClass).ToList();
            if (!includeWildDecks)
            {
                Decks = Decks.Where(d => d.DeckFormat == DeckFormat.STANDARD).ToList();
            }

            // Passing true fills PotentialCards from the filtered decks; later updates pass false
            // and only remove cards or recount them.
            this.UpdatePotentialCards(true);
        }

        public void MarkCardAsPlayed(string playedCardId)
        {
            if ( _locked == true)
            {
                return;
            }

            try
            {
                _locked = true;
                // An id missing from PotentialCards makes First throw; the empty catch then ends
                // the call and finally clears the lock.
                var potentialCardThatsBeenPlayed = PotentialCards.First(c => c.Id == playedCardId);
                potentialCardThatsBeenPlayed.CardPlayedOnce = true;

                // Change notifications are held back during the add or increment and the sort that
                // follows.
                using (PlayedCards.SuppressChangeNotifications())
                {
                    // A first play adds a new PlayedCard, while a repeat play raises PlayedCount
                    // on the existing entry, so each Id appears once.
                    if (!PlayedCards.Any(c => c.Id == potentialCardThatsBeenPlayed.Id))
                    {
                        PlayedCards.Add(new PlayedCard(PotentialCards.First(p => p.Id == playedCardId)));
                    }
                    else
                    {
                        PlayedCards.First(c => c.Id == potentialCardThatsBeenPlayed.Id).PlayedCount += 1;
                    }

                    PlayedCards.Sort(new PlayedCardComparer());
                }

                // Decks must be filtered before the update, because the counts and removals in
                // UpdatePotentialCards read the current Decks.
                this.FilterDecksByPlayedCards();
                this.UpdatePotentialCards(false);
            }
            catch (Exception)
            {
            }
            finally
            {
                _locked = false;
            }
        }

        public void FilterDecksByPlayedCards()
        {
            // Every played card is reapplied on each call, so repeated filtering by the same card
            // keeps the same decks and Decks only shrinks. For example, a card played twice keeps
            // only the decks that list it with Quantity 2.
            foreach(var card in PlayedCards)
            {
                //If the card has been played for the 2nd time
                //We can remove any deck that doesn't contain it twice.
                if (card.PlayedCount >= 2)
                {
                    Decks = Decks.Where(d => d.Cards.Any(c => c.Id == card.Id && c.Quantity == 2)).ToList();
                }
                else
                {
                    Decks = Decks.Where(d => d.Cards.Any(c => c.Id == card.Id)).ToList();
                }
            }
        }

        /// <summary>
        /// Reads Decks, PlayedCards and AllCards, so it must run after Decks has been narrowed for
        /// the latest play.
        /// </summary>
        public void UpdatePotentialCards(bool addToPotentialCardList = false)
        {
            using (PotentialCards.SuppressChangeNotifications())
            {

                //Calculate all cards that can potentially be played.
                List<DeckCardDTO> cardsInDecks = new List<DeckCardDTO>();
                foreach (var deck in Decks)
                {
                    cardsInDecks.AddRange(deck.Cards);
                }
                // Distinct compares DeckCardDTO instances, so the membership test below matches by
                // Id, and the first fill takes one entry for each Id.
                List<DeckCardDTO> distinctCardsInDecks = cardsInDecks.Distinct().ToList();

                //Create a list of cards that should be removed.
                List<PotentialCard> cardsToBeRemoved = new List<PotentialCard>();

                // True adds one PotentialCard for each card Id found in the decks, taking full
                // card data from AllCards; First throws if AllCards lacks that Id. False instead
                // drops potential cards whose Id no remaining deck contains.
                if (addToPotentialCardList)
                {
                    foreach (var card in cardsInDecks.DistinctBy(c => c.Id).ToList())
                    {
                        CardDTO actualCard = AllCards.First(o => o.Id == card.Id);
                        PotentialCards.Add(new PotentialCard(actualCard));
                    }
                }
                else
                {
                    //Add any cards that cant be found any more to the list of removable cards
                    foreach (var card in PotentialCards)
                    {
                        if (!distinctCardsInDecks.Any(o => o.Id == card.Id))
                        {
                            cardsToBeRemoved.Add(card);
                        }
                    }

                    //Remove cards that are no longer allowed.
                    if (cardsToBeRemoved.Any())
                    {
                        foreach (var card in cardsToBeRemoved)
                        {
                            PotentialCards.Remove(card);
                        }
                    }
                }

                //Update quantities
                foreach (var potentialCard in PotentialCards)
                {
                    // DecksContainingOne counts decks holding at least one copy, so it includes
                    // two-copy decks. For example, if 4 of 10 decks list the card and 1 of them
                    // has Quantity 2, the counts are One 4, Two 1 and DeckCount 10.
                    potentialCard.DecksContainingOne = Decks.Where(d => d.Cards.Where(c => c.Id == potentialCard.Id).Any()).Count();
                    potentialCard.DecksContainingTwo = Decks.Where(d => d.Cards.Where(c => c.Id == potentialCard.Id && c.Quantity == 2).Any()).Count();
                    potentialCard.DeckCount = Decks.Count();
                }

                //If there are played cards
                if (PlayedCards != null && PlayedCards.Any())
                {
                    //Go through each played card
                    foreach (var playedCard in PlayedCards)
                    {
                        //Remove any cards that have been played twice as we will always know where they are
                        if (playedCard.PlayedCount >= 2)
                        {
                            // A card played twice can have no further copies, since every
                            // remaining deck holds it at most twice.
                            var potentialCard = PotentialCards.FirstOrDefault(c => c.Id == playedCard.Id);
                            if (potentialCard != null)
                            {
                                PotentialCards.Remove(potentialCard);
                            }
                        }
                        else
                        {
                            //Remove any cards that have only been played once when no remaining deck includes it twice.
                            var potentialCard = PotentialCards.FirstOrDefault(c => c.Id == playedCard.Id);
                            if (potentialCard != null)
                            {
                                //A legendary can only be in a deck once.
                                if (potentialCard.DecksContainingTwo <= 0 || potentialCard.Rarity == CardRarity.LEGENDARY)
                                {
                                    PotentialCards.Remove(potentialCard);
                                }
                            }
                        }
                    }
                }

                PotentialCards.Sort(new PotentialCardComparer());
            }

            this.PotentialCardsMessage = string.Format("{0} potential cards.", PotentialCards.Count());
            if (PlayedCards.Any())
            {
                // Sums PlayedCount rather than counting entries, so one card played twice and
                // another played once reports 3 played cards.
                this.PlayedCardsMessage = string.Format("{0} played cards.", PlayedCards.Sum(pc => pc.PlayedCount));
            }
            else
            {
                this.PlayedCardsMessage = "No cards have been marked as played.";
            }
        }

        public void ViewSelectedCards()
        {

        }
    }
}
