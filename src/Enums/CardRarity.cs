/*
 * Card rarities take implicit values 0 to 4, so comparing them follows declaration order.
 */
namespace HSMetaDetector.Enums
{
    public enum CardRarity
    {
        FREE,COMMON,RARE,EPIC,LEGENDARY
    }
}
