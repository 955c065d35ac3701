/*
 * Playable classes with explicit numeric values, each tagged with a Description attribute that
 * holds a display name reflection can read.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace HSMetaDetector.Enums
{
    public enum HearthstoneClass
    {
        /// <summary>
        /// NONE is 0, the default value, and 1 is unused, so DRUID starts at 2.
        /// </summary>
        NONE = 0,
        [Description("Druid")]
        DRUID = 2,
        [Description("Hunter")]
        HUNTER = 3,
        [Description("Mage")]
        MAGE = 4,
        [Description("Paladin")]
        PALADIN = 5,
        [Description("Priest")]
        PRIEST = 6,
        [Description("Rogue")]
        ROGUE = 7,
        [Description("Shaman")]
        SHAMAN = 8,
        [Description("Warlock")]
        WARLOCK = 9,
        [Description("Warrior")]
        WARRIOR = 10,
    }
}
