/*
 * Orders potential cards by Rarity ascending, then by Chance descending, then by Name, so each
 * rarity group lists its likeliest cards first.
 */
using System;
using System.Collections.Generic;
using HSMetaDetector.Models;

namespace HSMetaDetector.Comparers
{
    public class PotentialCardComparer : IComparer<PotentialCard>
    {
        public int Compare(PotentialCard x, PotentialCard y)
        {
            if (x.Rarity != y.Rarity)
                return x.Rarity.CompareTo(y.Rarity);
            // The signs are reversed so that the larger Chance sorts first; for example 0.8 comes
            // before 0.3.
            if (x.Chance < y.Chance)
                return 1;
            if (x.Chance > y.Chance)
                return -1;
            return x.Name.CompareTo(y.Name);
        }
    }
}
