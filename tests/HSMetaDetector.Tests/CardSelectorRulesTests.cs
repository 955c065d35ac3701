/*
 * Checks CardSelectorViewModel's rules offline on fixed cards and decks: which decks count, each
 * card's chances and order, and how marking played cards narrows decks and list. The assembly
 * attribute below turns off parallel tests for the whole assembly, which ApiServer's static
 * address and cache folder rely on.
 */
using System.Collections.Generic;
using System.Linq;
using HSMetaDetector.Enums;
using HSMetaDetector.Models;
using HSMetaDetector.ViewModels;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HSMetaDetector.Tests
{
    public class CardSelectorRulesTests
    {
        static readonly List<CardDTO> Cards = new List<CardDTO>
        {
            new CardDTO { Id = "A", Name = "Alpha", CardRarity = CardRarity.FREE },
            new CardDTO { Id = "B", Name = "Bravo", CardRarity = CardRarity.COMMON },
            new CardDTO { Id = "D", Name = "Delta", CardRarity = CardRarity.COMMON },
            new CardDTO { Id = "C", Name = "Charlie", CardRarity = CardRarity.RARE },
            new CardDTO { Id = "L", Name = "Lord", CardRarity = CardRarity.LEGENDARY },
            new CardDTO { Id = "W", Name = "Wildling", CardRarity = CardRarity.COMMON },
        };

        static DeckDTO Deck(HearthstoneClass deckClass, DeckFormat format, params (string id, int quantity)[] cards)
        {
            return new DeckDTO
            {
                DeckClass = deckClass,
                DeckFormat = format,
                Cards = cards.Select(c => new DeckCardDTO { Id = c.id, Quantity = c.quantity }).ToList()
            };
        }

        /// <summary>
        /// For a Mage selector with wild off, only the first two decks count: the third is WILD and
        /// the fourth is HUNTER.
        /// </summary>
        static readonly List<DeckDTO> Decks = new List<DeckDTO>
        {
            Deck(HearthstoneClass.MAGE, DeckFormat.STANDARD, ("L", 1), ("B", 2), ("A", 1), ("D", 1)),
            Deck(HearthstoneClass.MAGE, DeckFormat.STANDARD, ("A", 1), ("C", 1), ("D", 2)),
            Deck(HearthstoneClass.MAGE, DeckFormat.WILD, ("W", 1), ("A", 2)),
            Deck(HearthstoneClass.HUNTER, DeckFormat.STANDARD, ("B", 1)),
        };

        static CardSelectorViewModel MageSelector(bool includeWildDecks)
        {
            return new CardSelectorViewModel(HearthstoneClass.MAGE, Decks, Cards, includeWildDecks);
        }

        [Fact]
        public void ListsEachCardOnceWithItsChancesInRarityThenChanceOrder()
        {
            var selector = MageSelector(false);

            // Alpha is in both decks, giving 100%; Delta is in both with two copies in one, giving
            // 100% and x2 50%; Bravo is in one deck with two copies, giving 50% and x2 50%. Order
            // is FREE, COMMON, RARE, LEGENDARY, then higher chance first, so Delta precedes Bravo.
            Assert.Equal(new[] { "Alpha - 100.00%", "Delta - 100.00% - x2: 50.00%", "Bravo - 50.00% - x2: 50.00%", "Charlie - 50.00%", "Lord - 50.00%" },
                selector.PotentialCards.Select(c => c.NameAndChance));
            Assert.Equal("5 potential cards.", selector.PotentialCardsMessage);
            Assert.Equal("No cards have been marked as played.", selector.PlayedCardsMessage);
        }

        [Fact]
        public void MarkingCardsNarrowsTheDecksAndTheList()
        {
            var selector = MageSelector(false);

            // Only the first deck holds Bravo, so one deck remains and Charlie, found only in the
            // second, drops; Bravo stays because that deck has a second copy.
            selector.MarkCardAsPlayed("B");
            Assert.Equal(new[] { "Bravo x1" }, selector.PlayedCards.Select(c => c.PlayedCardString));
            Assert.Single(selector.Decks);
            Assert.Equal(new[] { "Alpha", "Bravo", "Delta", "Lord" }, selector.PotentialCards.Select(c => c.Name));
            Assert.Equal("Bravo - x2: 100.00%", selector.PotentialCards.Single(c => c.Id == "B").NameAndChance);
            Assert.Equal("4 potential cards.", selector.PotentialCardsMessage);
            Assert.Equal("1 played cards.", selector.PlayedCardsMessage);

            // Both Bravo copies and Lord's single copy are now played, so both leave the list; the
            // played count sums copies, 2 + 1 = 3.
            selector.MarkCardAsPlayed("B");
            selector.MarkCardAsPlayed("L");
            Assert.Equal(new[] { "Bravo x2", "Lord x1" }, selector.PlayedCards.Select(c => c.PlayedCardString));
            Assert.Equal(new[] { "Alpha", "Delta" }, selector.PotentialCards.Select(c => c.Name));
            Assert.Equal("3 played cards.", selector.PlayedCardsMessage);
        }

        [Fact]
        public void AnUnknownCardIsIgnored()
        {
            var selector = MageSelector(false);

            // Wildling exists among the cards but only in the WILD deck, which is not counted
            // here, so marking it changes nothing.
            selector.MarkCardAsPlayed("W");

            Assert.Empty(selector.PlayedCards);
            Assert.Equal(2, selector.Decks.Count);
            Assert.Equal(5, selector.PotentialCards.Count);
            Assert.Equal("No cards have been marked as played.", selector.PlayedCardsMessage);
        }
    }
}
