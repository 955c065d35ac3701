/*
 * Orders played cards by Rarity ascending and breaks ties between cards of equal Rarity by Name,
 * using the string's default comparison.
 */
using System;
using System.Collections.Generic;
using HSMetaDetector.Models;

namespace HSMetaDetector.Comparers
{
    public class PlayedCardComparer : IComparer<PlayedCard>
    {
        public int Compare(PlayedCard x, PlayedCard y)
        {
            if (x.Rarity == y.Rarity)
                return x.Name.CompareTo(y.Name);
            return x.Rarity.CompareTo(y.Rarity);
        }
    }
}
