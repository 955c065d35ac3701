/*
 * Base for the card, archetype and deck files; LastUpdated holds the construction time until a u
 * key from deserialization overwrites it.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace HSMetaDetector.Models
{
    public class FileWrapperDTO
    {
        [DataMember, JsonProperty("u")]
        public DateTimeOffset LastUpdated { get; set; }

        public FileWrapperDTO()
        {
            this.LastUpdated = DateTimeOffset.Now;
        }
    }
}
