/*
 * Property bags for an archetype record: ids, name, class, URL and a core card signature for
 * standard and wild, whose Components holds numeric entries.
 */
namespace HSMetaDetector.Models.HSReplay
{
	public class HSReplayArcheType
	{
		public long Id { get; set; }
		public string Name { get; set; }
		public long PlayerClass { get; set; }
		public PlayerClassName PlayerClassName { get; set; }
		public CcpSignatureCore StandardCcpSignatureCore { get; set; }
		public string Url { get; set; }
		public CcpSignatureCore WildCcpSignatureCore { get; set; }
	}

	public class CcpSignatureCore
	{
		public string AsOf { get; set; }
		public System.Collections.Generic.List<long> Components { get; set; }
		public long Format { get; set; }
	}
}
