/*
 * Checks that the intraday raw models raise Changed once for each real change and not for repeated
 * values. Also checks that the event-name map has ten entries, each keyed by its field's mnemonic.
 */
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class IntradayRawModelTests
    {
        [Fact]
        public void ChangedIsRaisedOncePerRealChange()
        {
            var model = new IntradayRawModel();
            int changes = 0;
            model.Changed += (s, e) => changes++;
            model.ShowPrice = true;
            model.ShowPrice = false;
            model.ShowSpread = true;
            // Setting ShowSpread to true a second time is no change, so this assignment adds
            // nothing to the count of 2.
            model.ShowSpread = true;
            Assert.Equal(2, changes);
        }

        [Fact]
        public void ChangingTheSelectedEventsRaisesChanged()
        {
            var model = new IntradayRawModelEvent();
            int changes = 0;
            model.Changed += (s, e) => changes++;

            // Each of the four edits below (two adds, one remove, one flag set) raises Changed
            // once.
            model.SelectedEvents.Add(IntradayRawModelEvent.EventStringMapping["TRADE"]);
            model.SelectedEvents.Add(IntradayRawModelEvent.BID);
            // TRADE went in through the name map and comes out through the constant, so the two
            // must be equal for only BID to remain.
            model.SelectedEvents.Remove(new[] { IntradayRawModelEvent.TRADE });
            model.ShowConditionCodes = true;

            Assert.Equal(4, changes);
            Assert.Equal(new[] { IntradayRawModelEvent.BID }, model.SelectedEvents.Fields);
        }

        [Fact]
        public void EachEventNameMapsToItsEventField()
        {
            Assert.Equal(10, IntradayRawModelEvent.EventStringMapping.Count);
            foreach (var pair in IntradayRawModelEvent.EventStringMapping)
                Assert.Equal(pair.Key, pair.Value.Mnemonic);
        }
    }
}
