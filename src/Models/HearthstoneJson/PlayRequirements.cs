/*
 * Holds a card's playRequirements object, with one property per requirement key. The property
 * names match the JSON keys exactly, so deserialization binds them by name, and any key in the
 * JSON without a matching property is not kept here.
 */
namespace HSMetaDetector.Models.HearthstoneJson
{
    public class PlayRequirements
    {
        /// <summary>
        /// These two are plain int, so a missing key reads as 0 and cannot be told apart from a
        /// requirement present with the value 0.
        /// </summary>
        public int REQ_MINION_TARGET { get; set; }
        public int REQ_TARGET_TO_PLAY { get; set; }
        /// <summary>
        /// All the following properties are nullable. Null means the card's JSON has no such key,
        /// and a number is the value given for that key, so code reading them must check HasValue
        /// before using the value.
        /// </summary>
        public int? REQ_TARGET_MIN_ATTACK { get; set; }
        public int? REQ_ENEMY_TARGET { get; set; }
        public int? REQ_NUM_MINION_SLOTS { get; set; }
        public int? REQ_TARGET_MAX_ATTACK { get; set; }
        public int? REQ_FRIENDLY_TARGET { get; set; }
        public int? REQ_NONSELF_TARGET { get; set; }
        public int? REQ_TARGET_IF_AVAILABLE { get; set; }
        public int? REQ_TARGET_WITH_DEATHRATTLE { get; set; }
        public int? REQ_TARGET_WITH_RACE { get; set; }
        public int? REQ_HERO_TARGET { get; set; }
        public int? REQ_TARGET_IF_AVAILABLE_AND_DRAGON_IN_HAND { get; set; }
        public int? REQ_SECRET_ZONE_CAP_FOR_NON_SECRET { get; set; }
        public int? REQ_MINIMUM_ENEMY_MINIONS { get; set; }
        public int? REQ_STEALTHED_TARGET { get; set; }
        public int? REQ_TARGET_FOR_COMBO { get; set; }
        public int? REQ_FROZEN_TARGET { get; set; }
        public int? REQ_MINION_SLOT_OR_MANA_CRYSTAL_SLOT { get; set; }
        public int? REQ_LEGENDARY_TARGET { get; set; }
        public int? REQ_MUST_TARGET_TAUNTER { get; set; }
        public int? REQ_TARGET_IF_AVAILABE_AND_ELEMENTAL_PLAYED_LAST_TURN { get; set; }
        public int? REQ_TARGET_IF_AVAILABLE_AND_MINIMUM_FRIENDLY_MINIONS { get; set; }
        public int? REQ_MINIMUM_TOTAL_MINIONS { get; set; }
        public int? REQ_WEAPON_EQUIPPED { get; set; }
        public int? REQ_TARGET_IF_AVAILABLE_AND_MINIMUM_FRIENDLY_SECRETS { get; set; }
        public int? REQ_DAMAGED_TARGET { get; set; }
        public int? REQ_ENEMY_WEAPON_EQUIPPED { get; set; }
        public int? REQ_UNDAMAGED_TARGET { get; set; }
        public int? REQ_ENTIRE_ENTOURAGE_NOT_IN_PLAY { get; set; }
        public int? REQ_MINION_OR_ENEMY_HERO { get; set; }
        public int? REQ_STEADY_SHOT { get; set; }
        public int? REQ_FRIENDLY_MINION_DIED_THIS_GAME { get; set; }
    }
}
