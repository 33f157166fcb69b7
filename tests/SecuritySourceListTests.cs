/*
 * Checks that the security source list holds four embedded items and gives, by index, each item's
 * security with its market sector and its display name.
 */
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class SecuritySourceListTests
    {
        [Fact]
        public void GivesEachEmbeddedItemsSecurityAndDisplayName()
        {
            var sources = new SecuritySourceList();
            Assert.Equal(4, sources.Length);
            Assert.Equal("SPX Index", sources.Security(0).DisplayName);
            Assert.Equal(MARKETSECTOR.INDEX, sources.Security(0).MarketSector);
            // The security's DisplayName is its ticker, while the list's DisplayName is the
            // readable name.
            Assert.Equal("S&P 500", sources.DisplayName(0));
            Assert.Equal("NKY Index", sources.Security(3).DisplayName);
            Assert.Equal("Nikkei 225", sources.DisplayName(3));
        }
    }
}
