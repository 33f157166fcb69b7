/*
 * Tests two static helpers: SmartTagMenuConfig turns a sector name into "screen|item|item..." from
 * the saved menu or else the default, and returns "1|Menu not available" for a name with no menu
 * or for a store that fails to load, logging that failure once. EncloseYellowKey wraps the last
 * word of a security in angle brackets.
 */
using System.IO;
using NLog;
using NLog.Config;
using NLog.Targets;
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class SmartTagRtdOperationsTests : OwnSmartTagStore
    {
        [Fact]
        public void MenuConfigIsTheScreenAndTheItemsOfTheSavedMenuOrElseTheDefault()
        {
            // With nothing saved the screen part is 1 and the items are the sector's default list.
            Assert.Equal("1|" + string.Join("|", Default.EquityMenuItem), SmartTagRtdOperations.SmartTagMenuConfig("Equity"));
            Assert.Equal("1|" + string.Join("|", Default.PfdMenuItem), SmartTagRtdOperations.SmartTagMenuConfig("Pfd"));

            // as the add-in saves the user's menus
            var model = SmartTagModel.Load(Excel);
            model.SelectedMenu.Remove(model.SelectedMenu.MarketSectorMenuItems);
            model.SelectedMenu.Add("HP");
            model.CurrentMarketSector = MARKETSECTOR.PFD;
            model.SelectedMenu.Add("YAS");
            model.SelectedScreen = 2;
            model.Save(Excel);

            // The screen is shared by all sectors, so the saved 2 also heads M-Mkt, which still
            // lists its default items; the lowercase "equity" shows the name is matched without
            // regard to case.
            Assert.Equal("2|HP", SmartTagRtdOperations.SmartTagMenuConfig("equity"));
            Assert.Equal("2|" + string.Join("|", Default.PfdMenuItem) + "|YAS", SmartTagRtdOperations.SmartTagMenuConfig("Pfd"));
            Assert.Equal("2|" + string.Join("|", Default.MMktMenuItem), SmartTagRtdOperations.SmartTagMenuConfig("M-Mkt"));
        }

        [Fact]
        public void ATagWithNoMenuIsNotAvailable()
        {
            Assert.Equal("1|Menu not available", SmartTagRtdOperations.SmartTagMenuConfig("Not Supported"));
            Assert.Equal("1|Menu not available", SmartTagRtdOperations.SmartTagMenuConfig("Bogus"));
        }

        [Fact]
        public void AStoreFailureIsLoggedAndTheMenuIsNotAvailable()
        {
            // Truncated XML in the menu file makes the load fail.
            File.WriteAllText(Path.Combine(Folder, "SmartTagMenu.xml"), "<SmartTagMenu><Screen>two");
            var log = new MemoryTarget { Layout = "${message}" };
            // Logging configuration is process-wide, so the old one is put back in finally even
            // when an assertion fails.
            var oldConfig = LogManager.Configuration;
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(log);
            LogManager.Configuration = config;
            try
            {
                Assert.Equal("1|Menu not available", SmartTagRtdOperations.SmartTagMenuConfig("Equity"));
                Assert.Equal(new[] { "exception during smart tag menu retrieval" }, log.Logs);
            }
            finally
            {
                LogManager.Configuration = oldConfig;
            }
        }

        /// <summary>
        /// The cases show the key keeps the input's case, Curncy becomes Crncy and M-Mkt becomes
        /// Mmkt, text from @ to the end of its word is dropped wherever it stands, and an empty
        /// string stays empty.
        /// </summary>
        [Theory]
        [InlineData("IBM US Equity", "IBM US <Equity>")]
        [InlineData("ibm us equity", "ibm us <equity>")]
        [InlineData("EUR Curncy", "EUR <Crncy>")]
        [InlineData("XYZ M-Mkt", "XYZ <Mmkt>")]
        [InlineData("IBM US@EXCH Equity", "IBM US <Equity>")]
        [InlineData("T 2 05/15/30 Govt@BFV", "T 2 05/15/30 <Govt>")]
        [InlineData("", "")]
        public void EncloseYellowKeyMarksTheYellowKey(string source, string expected)
        {
            Assert.Equal(expected, SmartTagRtdOperations.EncloseYellowKey(source));
        }
    }
}
