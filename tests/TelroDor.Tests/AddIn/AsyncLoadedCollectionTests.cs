using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The list that loads a query's items as they come (the map content lists of the tool windows).
    public class AsyncLoadedCollectionTests
    {
        [Fact]
        public async Task OfType_gives_the_loaded_items_of_that_type()
        {
            var collection = new AsyncLoadedCollection<object>(new object[] { "roads", 1, "rivers" }.ToAsyncSequence());
            _ = collection.Value;
            await collection.LoadTask;

            Assert.Equal(new[] { "roads", "rivers" }, await collection.OfType<string>().ToArrayAsync());
        }
    }
}
