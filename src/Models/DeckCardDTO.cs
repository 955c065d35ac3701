using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace HSMetaDetector.Models
{
    /// <summary>
    /// One card of a deck: the card's Id and how many copies the deck holds.
    /// </summary>
    [DataContract]
    public class DeckCardDTO
    {
        [DataMember, JsonProperty("i")]
        public string Id { get; set; }
        [DataMember, JsonProperty("q")]
        public int Quantity { get; set; }
    }
}
