/*
 * Archetype records and their file wrapper, serialized under one-letter JSON keys; ExternalId has
 * no DataMember, so data-contract serialization leaves it out.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace HSMetaDetector.Models
{
	[DataContract]
	public class ArchetypeFileDTO : FileWrapperDTO
	{
		[DataMember, JsonProperty("a")]
		public List<ArchetypeDTO> Archetypes { get; set; }
	}

	[DataContract]
	public class ArchetypeDTO
	{
		[DataMember, JsonProperty("i")]
		public int Id { get; set; }
		[DataMember, JsonProperty("n")]
		public string Name { get; set; }
		public long ExternalId { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
