using HSMetaDetector.Stubs;
using Xunit;

namespace HSMetaDetector.Tests
{
    /// <summary>
    /// The jobs, run on the stand-in phone against the API's stand-in, as a user runs them.
    /// </summary>
    public class PhoneTests
    {
        static readonly string[] ClassButtons = { "[Druid]", "[Hunter]", "[Mage]", "[Rogue]", "[Paladin]", "[Priest]", "[Shaman]", "[Warlock]", "[Warrior]" };

        /// <summary>
        /// Each call builds a new App, so a second Start in one test acts as a relaunch over the
        /// same cache folder.
        /// </summary>
        static Phone Start(ApiServer api) => new Phone($"http://127.0.0.1:{api.Port}");

        static void AssertShowsTheClassButtons(string screen)
        {
            Assert.StartsWith("== Select A Class ==", screen);
            Assert.DoesNotContain("(loading)", screen);
            foreach (var button in ClassButtons)
                Assert.Contains(button, screen);
        }

        [Fact]
        public void TheStartShowsTheClassButtonsAndKeepsTheSwitch()
        {
            using (var api = new ApiServer())
            {
                var phone = Start(api);
                AssertShowsTheClassButtons(phone.Screen());
                Assert.Contains("switch: on", phone.Screen());

                // The switch is found through its label; the relaunched phone showing it off means
                // the setting outlived the app.
                phone.Tap("Include Wild Decks:");
                Assert.Contains("switch: off", Start(api).Screen());
            }
        }

        [Fact]
        public void AClassOpensItsCardsWithWildDecksOnlyWhenTheSwitchIsOn()
        {
            using (var api = new ApiServer())
            {
                var phone = Start(api);
                phone.Tap("Mage");
                var screen = phone.Screen();
                // With the switch on, the title names wild decks too and Leeroy Jenkins appears at
                // 33.33%, giving 10 cards; with it off, he is gone and 9 remain.
                Assert.StartsWith("== MAGE STANDARD & WILD DECKS ==", screen);
                Assert.Contains("10 potential cards.", screen);
                Assert.Contains("  - Fireball - 100.00% - x2: 100.00%", screen);
                Assert.Contains("  - Leeroy Jenkins - 33.33%", screen);

                phone.Tap("back");
                AssertShowsTheClassButtons(phone.Screen());
                phone.Tap("Include Wild Decks:");
                phone.Tap("Mage");
                screen = phone.Screen();
                Assert.StartsWith("== MAGE STANDARD DECKS ==", screen);
                Assert.Contains("9 potential cards.", screen);
                Assert.Contains("  - Fireball - 100.00% - x2: 100.00%", screen);
                Assert.DoesNotContain("Leeroy Jenkins", screen);
            }
        }

        [Fact]
        public void TappingACardMarksItAsPlayed()
        {
            using (var api = new ApiServer())
            {
                var phone = Start(api);
                phone.Tap("Mage");
                // Tab titles are tapped like buttons and switch the TabbedPage's shown child.
                phone.Tap("Selected Cards");
                Assert.Contains("No cards have been marked as played.", phone.Screen());

                phone.Tap("Potential Cards");
                // Rows are matched by the start of their text, so the card name alone picks its
                // row.
                phone.Tap("Archmage Antonidas");
                var screen = phone.Screen();
                Assert.Contains("6 potential cards.", screen);
                Assert.DoesNotContain("Archmage Antonidas", screen);

                phone.Tap("Selected Cards");
                // Tap throws when no row starts with this text, so this also proves the played row
                // exists; the played count stays at 1 afterwards.
                phone.Tap("Archmage Antonidas x1");
                screen = phone.Screen();
                Assert.Contains("1 played cards.", screen);
                Assert.Contains("  - Archmage Antonidas x1", screen);
            }
        }

        [Fact]
        public void WithTheApiDownTheButtonsShowAndAClassOpensOnAnEmptyList()
        {
            using (var api = new ApiServer(start: false))
            {
                var phone = Start(api);
                AssertShowsTheClassButtons(phone.Screen());

                phone.Tap("Priest");
                // Splitting on '\n' with TrimEntries also strips the '\r' of a Windows newline, so
                // these exact lines match on any OS.
                Assert.Equal(new[] { "== PRIEST STANDARD & WILD DECKS ==", "tabs: Potential Cards | Selected Cards (shown: Potential Cards)", "0 potential cards." },
                    phone.Screen().Split('\n', System.StringSplitOptions.TrimEntries));
            }
        }
    }
}
