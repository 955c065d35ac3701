/*
 * A Refit interface whose methods each GET a JSON file relative to the client's base address and
 * deserialize it into a DTO.
 */
using System.Threading.Tasks;
using Refit;
using HSMetaDetector.Models;

namespace HSMetaDetector.Interfaces
{
    public interface IHSMetaDetectorAPI
    {
        [Get("/decks.json")]
        Task<DeckFileDTO> GetDecks();
        [Get("/cards.json")]
        Task<CardFileDTO> GetCards();

        [Get("/archetypes.json")]
        Task<ArchetypeFileDTO> GetArchetypes();
    }
}
