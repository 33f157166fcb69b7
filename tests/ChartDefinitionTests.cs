/*
 * Checks the chart-definition models. MultiSecurityDefinitionItems raises Changed for its own
 * edits and for edits inside the items it holds, and stops relaying an item once that item is
 * replaced, removed or cleared out. An item raises Changed for its field edits. A saved chart
 * takes its name from its selected chart, and CalcrtCache hands out the same cache each time.
 */
using System.Collections.Generic;
using Talrotro.OfficeTools.DataModel.Charts;
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class ChartDefinitionTests
    {
        /// <summary>
        /// Builds an item with no spread ratio and nulls for the other arguments, then adds one
        /// MnemonicOnlyField for each mnemonic given.
        /// </summary>
        private static MultiSecurityDefinitionItem Item(string security, params string[] fields)
        {
            var item = new MultiSecurityDefinitionItem(new Security(security), null, SpreadRatio.None, null);
            foreach (string field in fields)
                item.Fields.Add(new MnemonicOnlyField(field));
            return item;
        }

        [Fact]
        public void EditsOfTheDefinitionItemsRaiseChangedAndCountTheSecurityLines()
        {
            var chart = new MultiSecurityNoSpreadRatioChartsModel();
            MultiSecurityDefinitionItems items = chart.MultiSecurityDefinitionItems;
            int changes = 0;
            items.Changed += (s, e) => changes++;

            items.Add(Item("IBM US Equity", "PX_LAST"));
            items.Insert(0, Item("SPX Index", "PX_LAST", "VOLUME"));
            items[1].AddField(new MnemonicOnlyField("PX_OPEN"));

            // Add gives 1, Insert gives 2, and AddField on items[1] gives 3; after the insert,
            // items[1] is the IBM item, so the held item's edit is relayed. Lines: SPX has 2
            // fields and IBM has 1 plus PX_OPEN, which makes 4.
            Assert.Equal(3, changes);
            Assert.Equal(4, chart.GetSecurityLinesCount());
            Assert.Equal(4, items.FieldsCount);
            Assert.Equal("SPX Index", items[0].Security1.DisplayName);
            Assert.Equal(MultiSecurityNoSpreadRatioChartsModel.Period.Daily, chart.ChartPeriod);
        }

        [Fact]
        public void ReplacedAndRemovedItemsNoLongerRaiseChanged()
        {
            var items = new MultiSecurityDefinitionItems();
            MultiSecurityDefinitionItem replaced = Item("A US Equity"), removedAt = Item("B US Equity"), removed = Item("C US Equity");
            items.Add(replaced);
            items.Add(removedAt);
            items.Add(removed);
            var cleared = Item("D US Equity");
            int changes = 0;
            items.Changed += (s, e) => changes++;

            items[0] = cleared;
            items.RemoveAt(1);
            Assert.True(items.Remove(removed));
            replaced.Security1 = new Security("X US Equity");
            removedAt.ClearFields();
            removed.RemoveField(new MnemonicOnlyField("PX_LAST"));
            // Setting index 0, RemoveAt and Remove give the 3 events; the edits that follow are to
            // items no longer held, so they add none.
            Assert.Equal(3, changes);

            items.Clear();
            cleared.Security1 = new Security("Y US Equity");
            // Clear gives the fourth event, and the cleared item, which was held since index 0 was
            // set, no longer relays its edit.
            Assert.Equal(4, changes);
            Assert.Empty(items);
        }

        [Fact]
        public void AnItemRaisesChangedForFieldEditsButNotForAFieldItHas()
        {
            var item = Item("IBM US Equity");
            int changes = 0;
            item.Changed += (s, e) => changes++;

            item.AddField(new MnemonicOnlyField("PX_LAST"));
            item.AddField(new MnemonicOnlyField("PX_LAST"));
            item.AddFields(new List<IField> { new MnemonicOnlyField("VOLUME"), new MnemonicOnlyField("PX_LAST") });
            item.RemoveField(new MnemonicOnlyField("VOLUME"));
            item.ClearFields();

            // The test's name says the repeated AddField of PX_LAST raises nothing; the other
            // calls together raise 5, and ClearFields leaves no fields.
            Assert.Equal(5, changes);
            Assert.Empty(item.Fields);
        }

        [Fact]
        public void ASavedChartIsNamedAfterItsSelectedChart()
        {
            var saved = new SavedChartsModel();
            saved.SelectedSavedChart.ChartName = "Earnings vs price";

            saved.ChartName = "ignored";

            // The setter has no effect on what is read back; the name comes from
            // SelectedSavedChart.
            Assert.Equal("Earnings vs price", saved.ChartName);
            Assert.True(saved.PersistToG);
        }

        [Fact]
        public void CalcrtCacheIsOneCacheSharedByEveryUser()
        {
            // Reads Instance twice and expects the very same Cache object both times.
            Assert.Same(CalcrtCache.Instance.Cache, CalcrtCache.Instance.Cache);
        }
    }
}
