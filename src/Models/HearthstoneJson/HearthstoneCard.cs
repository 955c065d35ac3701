/*
 * Mirrors one card object of the cards.json feed. The lowercase property names match the JSON
 * keys, so a name-matching deserializer maps them directly, and fields a card's JSON lacks keep
 * their defaults.
 */
using System.Collections.Generic;

namespace HSMetaDetector.Models.HearthstoneJson
{
    public class HearthstoneCard
    {
        public string artist { get; set; }
        /// <summary>
        /// attack, cost, dbfId and health are plain int, so a card whose JSON omits any of them
        /// gets 0, which reads the same as a real 0.
        /// </summary>
        public int attack { get; set; }
        public string cardClass { get; set; }
        public bool collectible { get; set; }
        public int cost { get; set; }
        public int dbfId { get; set; }
        public string flavor { get; set; }
        public int health { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public string playerClass { get; set; }
        public string rarity { get; set; }
        public List<string> referencedTags { get; set; }
        public string set { get; set; }
        public string text { get; set; }
        public string type { get; set; }
        /// <summary>
        /// Nullable fields stay null when the key is absent, which tells "not given" apart from
        /// zero or false.
        /// </summary>
        public bool? elite { get; set; }
        public List<string> mechanics { get; set; }
        public string howToEarnGolden { get; set; }
        public string race { get; set; }
        /// <summary>
        /// A nested object that stays null when the card's JSON has no playRequirements key.
        /// </summary>
        public PlayRequirements playRequirements { get; set; }
        public string howToEarn { get; set; }
        public string targetingArrowText { get; set; }
        public int? durability { get; set; }
        public List<string> entourage { get; set; }
        public string faction { get; set; }
        public int? overload { get; set; }
        public int? spellDamage { get; set; }
        public bool? hideStats { get; set; }
        public List<string> classes { get; set; }
        public string multiClassGroup { get; set; }
        public string collectionText { get; set; }
    }
}
