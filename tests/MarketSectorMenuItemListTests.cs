/*
 * Checks that Add, Reorder and Remove on a market-sector menu list each raise Changed once.
 */
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class MarketSectorMenuItemListTests
    {
        [Fact]
        public void AddRemoveAndReorderRaiseChanged()
        {
            var items = new MarketSectorMenuItemList("DES", "GP");
            int changes = 0;
            items.Changed += (s, e) => changes++;

            items.Add("FA");
            // Moves FA from index 2 to the front: DES, GP, FA becomes FA, DES, GP.
            items.Reorder(2, 0);
            // A name not in the list is passed over, and this call still raises a single change.
            items.Remove("GP", "NOT_LISTED");

            Assert.Equal(new[] { "FA", "DES" }, items.MarketSectorMenuItems);
            Assert.Equal(3, changes);
        }
    }
}
