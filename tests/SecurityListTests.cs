/*
 * Checks the security list's change events, sector union, null refusal and truncation, and how
 * yellow keys sort, print and parse. Also checks the sector model's update events and how it
 * treats sectors outside its available set.
 */
using System;
using System.Collections.Generic;
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class SecurityListTests
    {
        [Fact]
        public void AddReorderAndRemoveRaiseChanged()
        {
            var list = new SecurityList(new[] { "IBM US Equity", "VOD LN Equity" });
            int changes = 0;
            list.Changed += (s, e) => changes++;

            list.Add(new Security("SPX Index"));
            // IBM is already in the list, so this add raises no change. The three changes come
            // from the SPX add, the reorder and the remove.
            list.Add(new Security("IBM US Equity"));
            // Moves SPX from index 2 to the front: IBM, VOD, SPX becomes SPX, IBM, VOD.
            list.Reorder(2, 0);
            list.Remove(new Security("VOD LN Equity"));

            Assert.Equal(new[] { "SPX Index", "IBM US Equity" }, SecurityList.BuildMnemonicList(list.Securities));
            Assert.Equal(3, changes);
        }

        [Fact]
        public void MarketSectorUnionKeepsEachSectorOnceAndANullSecurityIsRefused()
        {
            var list = new SecurityList(new Security("IBM US Equity"), new Security("SPX Index"), new Security("VOD LN Equity"));

            // IBM and VOD share the equity sector, which appears once, in first-seen order.
            Assert.Equal(new[] { MARKETSECTOR.EQUITY, MARKETSECTOR.INDEX }, list.MarketSectorUnion);
            Assert.Throws<ArgumentNullException>(() => new SecurityList(new Security("IBM US Equity"), null));
        }

        [Fact]
        public void TruncateKeepsFirstAndLastAroundTheFillerPastTwo()
        {
            var three = new[] { new Security("A Equity"), new Security("B Equity"), new Security("C Equity") };

            // With more than two securities, the first and last are kept with the filler between
            // them. A null filler leaves only the first and last, and two securities come back
            // unchanged.
            Assert.Equal(new[] { "A Equity", "...", "C Equity" }, SecurityList.Truncate(three, "..."));
            Assert.Equal(new[] { "A Equity", "C Equity" }, SecurityList.Truncate(three, null));
            Assert.Equal(new[] { "A Equity", "B Equity" }, SecurityList.Truncate(new[] { three[0], three[1] }, "..."));
        }

        [Fact]
        public void YellowKeysSortPrintAndParseAsTheTerminalWritesThem()
        {
            var keys = new[] { MARKETSECTOR.PFD, MARKETSECTOR.INDEX, MARKETSECTOR.MMKT, MARKETSECTOR.GOVT };
            YellowKeyListAdapter.Sort(keys);

            // The result is not alphabetical, so Sort follows an order of its own.
            Assert.Equal(new[] { MARKETSECTOR.GOVT, MARKETSECTOR.MMKT, MARKETSECTOR.INDEX, MARKETSECTOR.PFD }, keys);
            Assert.Equal(new[] { "GOVT", "M-Mkt", "INDEX", "PFD" }, YellowKeyListAdapter.ToStringArray(keys));
            Assert.Equal("M-Mkt", new YellowKey(MARKETSECTOR.MMKT).ToString());
            // Parsing ignores case. CMDTY and COMDTY are separate sectors, each with its own
            // spelling.
            Assert.Equal(MARKETSECTOR.MMKT, YellowKeyListAdapter.Parse("m-mkt"));
            Assert.Equal(MARKETSECTOR.CMDTY, YellowKeyListAdapter.Parse("Cmdty"));
            Assert.Equal(MARKETSECTOR.COMDTY, YellowKeyListAdapter.Parse("Comdty"));
            Assert.Equal(MARKETSECTOR.PFD, YellowKeyListAdapter.Parse("Pfd"));
            Assert.Throws<FormatException>(() => YellowKeyListAdapter.Parse("Bogus"));
        }

        [Fact]
        public void SecuritySectorModelReportsTheSelectedSector()
        {
            var model = new SecuritySectorModel(MARKETSECTOR.EQUITY);
            var updates = new List<MARKETSECTOR>();
            model.SectorUpdated += updates.Add;

            model.SelectedSector = MARKETSECTOR.INDEX;

            Assert.Equal(MARKETSECTOR.INDEX, Assert.Single(updates));
            // Reading IsSectorUpdated clears it, so the second read is false.
            Assert.True(model.IsSectorUpdated);
            Assert.False(model.IsSectorUpdated);
        }

        [Fact]
        public void SectorsOutsideTheAvailableOnesAreRefusedOrMovedInto()
        {
            var model = new SecuritySectorModel(MARKETSECTOR.EQUITY);
            int updates = 0;
            model.SectorUpdated += sector => updates++;

            // PFD is outside the sectors available at the start, so selecting it throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => model.SelectedSector = MARKETSECTOR.PFD);
            model.AvailableSectors = new[] { MARKETSECTOR.EQUITY, MARKETSECTOR.INDEX };
            // The new set still contains the selected EQUITY, so nothing moves and no update is
            // raised.
            Assert.Equal(0, updates);

            model.AvailableSectors = new[] { MARKETSECTOR.GOVT, MARKETSECTOR.CORP };
            // With the selection no longer available, it moves to the first available sector and
            // raises one update.
            Assert.Equal(MARKETSECTOR.GOVT, model.SelectedSector);
            Assert.Equal(1, updates);
        }
    }
}
