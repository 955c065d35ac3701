using System.Linq;
using System.Threading.Tasks;
using HSMetaDetector.ViewModels;
using Xunit;

namespace HSMetaDetector.Tests
{
    public class LoadTests
    {
        [Fact]
        public async Task ALoadFillsTheListsAndASecondIsServedFromTheCache()
        {
            using (var api = new ApiServer())
            {
                var classSelector = new ClassSelectorViewModel();
                await classSelector.LoadAllDataAsync();

                Assert.Equal(22, classSelector.CardSet.Count);
                Assert.Equal("Fireball", classSelector.CardSet.First().Name);
                Assert.Equal(8, classSelector.Decks.Count);
                Assert.False(classSelector.IsLoading);
                Assert.Equal(1, classSelector.ProgressBarValue);

                // With the server gone, the second instance's 22 cards and deck contents must come
                // from the first load's cache.
                api.Stop();
                var again = new ClassSelectorViewModel();
                await again.LoadAllDataAsync();
                Assert.Equal(22, again.CardSet.Count);
                Assert.Equal(7, again.Decks.First().Cards.Count);
            }
        }

        [Fact]
        public async Task AFailedRequestIsTriedAgain()
        {
            using (var api = new ApiServer(start: false))
            {
                var classSelector = new ClassSelectorViewModel();
                var load = classSelector.LoadAllDataAsync();
                await Task.Delay(300);
                api.Start();
                await load;

                Assert.Equal(22, classSelector.CardSet.Count);
            }
        }
    }
}
