/*
 * Class names numbered from DRUID at 0, unlike HearthstoneClass, which starts DRUID at 2.
 */
namespace HSMetaDetector.Models.HSReplay
{
    public enum PlayerClassName
    {
        DRUID,
        HUNTER,
        MAGE,
        PALADIN,
        PRIEST,
        ROGUE,
        SHAMAN,
        WARLOCK,
        WARRIOR
    }
}
