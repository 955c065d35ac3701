/*
 * A Refit interface that fetches the latest English card database as a list of HearthstoneCard
 * objects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using HSMetaDetector.Models.HearthstoneJson;
using Refit;

namespace HSMetaDetector.Interfaces
{
    public interface IHearthstoneJsonAPI
    {
        [Get("/v1/latest/enUS/cards.json")]
        Task<List<HearthstoneCard>> GetCards();
    }
}
