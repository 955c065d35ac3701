/*
 * A Refit interface for analytics deck lists ranked by win rate in each format, plus the archetype
 * list, all returned as deserialized models.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using HSMetaDetector.Models.HSReplay;

namespace HSMetaDetector.Interfaces
{
    public interface IHSReplayAPI
    {
        /// <summary>
        /// The query string is fixed to all ranks, all regions and the last 30 days, and only
        /// GameType differs between the two deck calls.
        /// </summary>
        [Get("/analytics/query/list_decks_by_win_rate/?GameType=RANKED_WILD&RankRange=ALL&Region=ALL&TimeRange=LAST_30_DAYS")]
        Task<HSReplayDeckData> GetWildDecks();
        [Get("/analytics/query/list_decks_by_win_rate/?GameType=RANKED_STANDARD&RankRange=ALL&Region=ALL&TimeRange=LAST_30_DAYS")]
        Task<HSReplayDeckData> GetStandardDecks();
        [Get("/api/v1/archetypes/")]
        Task<List<HSReplayArcheType>> GetArchetypes();
    }
}
