/*
 * Deck formats, where INVALID is 0, so an unassigned DeckFormat reads as INVALID.
 */
namespace HSMetaDetector.Enums
{
    public enum DeckFormat
    {
        INVALID,
        STANDARD,
        WILD
    }
}
