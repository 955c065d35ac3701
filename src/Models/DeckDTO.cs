/*
 * Deck records and their file wrapper: each deck holds class, format, archetype id and card
 * entries under short JSON keys, plus games and win rate for display.
 */
using HSMetaDetector.Enums;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace HSMetaDetector.Models
{
    [DataContract]
    public class DeckFileDTO : FileWrapperDTO
    {
        [DataMember, JsonProperty("d")]
        public List<DeckDTO> Decks { get; set; }
    }

    [DataContract]
    public class DeckDTO
    {
        [DataMember, JsonProperty("cl")]
        public HearthstoneClass DeckClass { get; set; }
        [DataMember, JsonProperty("t")]
        public DeckFormat DeckFormat { get; set; }
        [DataMember, JsonProperty("c")]
        public List<DeckCardDTO> Cards { get; set; }
        [DataMember, JsonProperty("a")]
        public int ArcheTypeId { get; set; }
        /// <summary>
        /// TotalGames and WinRate have no DataMember, so data-contract serialization leaves them
        /// out of the file.
        /// </summary>
        public int TotalGames { get; set; }
        public double WinRate { get; set; }

        public DeckDTO()
        {
            // Cards starts empty, so a deck read from JSON without the c key has an empty list
            // instead of null.
            this.Cards = new List<DeckCardDTO>();
        }

        public override string ToString()
        {
            // With WinRate 52.5 and TotalGames 200 this gives "<class> Deck - 52.5% out of 200
            // games".
            return $"{this.DeckClass.ToString()} Deck - {this.WinRate}% out of {this.TotalGames} games";
        }
    }
}
