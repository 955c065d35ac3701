/*
 * Records a card seen in play, copying name, rarity and ids from a PotentialCard and counting how
 * many times it was played, starting at one.
 */
using HSMetaDetector.Enums;

namespace HSMetaDetector.Models
{
	public class PlayedCard
	{
		public string Name { get; private set; }
		public CardRarity Rarity { get; private set; }
		public string Id { get; private set; }
		public int DbfId { get; private set; }
		public int PlayedCount { get; set; }

		public PlayedCard(PotentialCard card)
		{
			this.Name = card.Name;
			this.Rarity = card.Rarity;
			this.Id = card.Id;
			this.DbfId = card.DbfId;
			this.PlayedCount = 1;
		}

		/// <summary>
		/// Exposes ToString as a property, e.g. "Name x2" once PlayedCount is 2.
		/// </summary>
		public string PlayedCardString => this.ToString();

		public override string ToString()
		{
			return $"{this.Name} x{this.PlayedCount}";
		}
	}
}
