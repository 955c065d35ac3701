/*
 * Card records and the file wrapper that holds the card list, under one-letter JSON keys;
 * ClassSelectorViewModel caches this file and copies its list into CardSet.
 */
using HSMetaDetector.Enums;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace HSMetaDetector.Models
{
    [DataContract]
    public class CardFileDTO : FileWrapperDTO
    {
        [DataMember, JsonProperty("c")]
        public List<CardDTO> Cards { get; set; }
    }

    [DataContract]
    public class CardDTO
    {
        /// <summary>
        /// DbfId is numeric and Id is a string; PotentialCard and PlayedCard both expose the two
        /// values read from here.
        /// </summary>
        [DataMember, JsonProperty("d")]
        public int DbfId { get; set; }
        [DataMember, JsonProperty("i")]
        public string Id { get; set; }
        [DataMember, JsonProperty("n")]
        public string Name { get; set; }
        [DataMember, JsonProperty("r")]
        public CardRarity CardRarity { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
