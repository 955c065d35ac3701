/*
 * Wraps a CardDTO with counts of how many decks hold one or two copies, out of DeckCount, and
 * turns them into percentages; CardPlayedOnce switches Chance and NameAndChance to the second-copy
 * figure.
 */
using HSMetaDetector.Enums;

namespace HSMetaDetector.Models
{
    public class PotentialCard
    {
        private CardDTO _card { get; set; }
        public string NameAndChance
        {
            get
            {
                var ret = $"{this.Name}";
                // Once a copy has been played only the x2 chance is shown; e.g. 3 of 12 decks with
                // one copy and 1 with two gives "Name - 25.00% - x2: 8.33%" before any play.
                if(cardPlayedOnce == false)
                    ret += $" - {this.ChanceOne.ToString("F2")}%";
                if(DecksContainingTwo > 0)
                    ret += $" - x2: {this.ChanceTwo.ToString("F2")}%";
                return ret;
            }
        }
        public string Name => _card.Name;
        public CardRarity Rarity => _card.CardRarity;
        public string Id => _card.Id;
        public int DbfId => _card.DbfId;

        public decimal ChanceOne
        {
            get
            {
                if(DecksContainingOne != 0)
                    return ((decimal)DecksContainingOne * 100) / (DeckCount < 1 ? 1 : DeckCount);
                return decimal.Zero;
            }
        }

        public decimal ChanceTwo
        {
            get
            {
                if (DecksContainingTwo != 0)
                    return ((decimal)DecksContainingTwo * 100) / (DeckCount < 1 ? 1 : DeckCount);
                return decimal.Zero;
            }
        }

        public decimal Chance => this.cardPlayedOnce ? this.ChanceTwo : this.ChanceOne;
        public int DecksContainingOne { get; set; }
        public int DecksContainingTwo { get; set; }
        public int DeckCount { get; set; }

        private bool cardPlayedOnce = false;

        public bool CardPlayedOnce
        {
            get { return cardPlayedOnce; }
            set { cardPlayedOnce = value; }
        }

        public PotentialCard(CardDTO card)
        {
            this._card = card;
            cardPlayedOnce = false;
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
