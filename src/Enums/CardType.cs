/*
 * Card classes are numbered 0 to 12 in declaration order, and INVALID is 0, the default of an
 * unset field.
 */
namespace HSMetaDetector.Enums
{
    public enum CardType
    {
        INVALID,
        DEATHKNIGHT,
        DRUID,
        HUNTER,
        MAGE,
        PALADIN,
        PRIEST,
        ROGUE,
        SHAMAN,
        WARLOCK,
        WARRIOR,
        DREAM,
        NEUTRAL
    }
}
