/*
 * Mirror a deck-statistics payload whose snake_case names and per-class lists match its JSON;
 * HSReplayDeckDetail also parses its deck_list string into a card dictionary on first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HSMetaDetector.Models.HSReplay
{
	/// <summary>
	/// Has no members, so each class entry under metadata maps to an object that keeps nothing.
	/// </summary>
	public class EmptyThing
	{
	}

	public class Metadata
	{
		public EmptyThing DRUID { get; set; }
		public EmptyThing HUNTER { get; set; }
		public EmptyThing MAGE { get; set; }
		public EmptyThing PALADIN { get; set; }
		public EmptyThing PRIEST { get; set; }
		public EmptyThing ROGUE { get; set; }
		public EmptyThing SHAMAN { get; set; }
		public EmptyThing WARLOCK { get; set; }
		public EmptyThing WARRIOR { get; set; }
	}

	public class Data
	{
		public List<HSReplayDeckDetail> DRUID { get; set; }
		public List<HSReplayDeckDetail> HUNTER { get; set; }
		public List<HSReplayDeckDetail> MAGE { get; set; }
		public List<HSReplayDeckDetail> PALADIN { get; set; }
		public List<HSReplayDeckDetail> PRIEST { get; set; }
		public List<HSReplayDeckDetail> ROGUE { get; set; }
		public List<HSReplayDeckDetail> SHAMAN { get; set; }
		public List<HSReplayDeckDetail> WARLOCK { get; set; }
		public List<HSReplayDeckDetail> WARRIOR { get; set; }
	}

	public class Series
	{
		public Metadata metadata { get; set; }
		public Data data { get; set; }
	}

	public class HSReplayDeckData
	{
		public string render_as { get; set; }
		public Series series { get; set; }
		public DateTime as_of { get; set; }
	}

	public class HSReplayDeckDetail
	{
		public string deck_id { get; set; }
		public string deck_list { get; set; }
		public int archetype_id { get; set; }
		public string digest { get; set; }
		public int total_games { get; set; }
		public double win_rate { get; set; }
		public double avg_game_length_seconds { get; set; }
		public double avg_num_player_turns { get; set; }

        /// <summary>
        /// Holds the parsed deck list; null until Cards is first read, then reused, so later
        /// changes to deck_list are not seen.
        /// </summary>
        private Dictionary<string, string> cards { get; set; }
		public Dictionary<string, string> Cards {
			get {
				if (cards == null)
				{
					// Example: "[[1,2],[3,1]]" becomes "[1,2],[3,1]", splits on brackets into
					// "1,2", "," and "3,1", and the lone commas between pairs are dropped.
					var cardElements = deck_list.Replace("[[", "[").Replace("]]", "]").Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries).Where(o => o != ",");
					// Each pair splits at its comma into key and value, giving {"1":"2","3":"1"};
					// a repeated key makes ToDictionary throw, and a null deck_list throws before
					// this.
					cards = cardElements.Select(x => x.Split(',')).ToDictionary(i => i[0], i => i[1]);
				}
				return cards;
			} 
		}
	}
}
