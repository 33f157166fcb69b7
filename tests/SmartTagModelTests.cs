/*
 * Tests the smart-tag menu model against a store of its own per test: OwnSmartTagStore points the
 * menu folder and CommonProgramFiles at a fresh temp folder and restores them afterwards.
 * SmartTagModel.Load reads the saved menus, or falls back to the defaults, and writes the screen
 * number to the registry. The tests then switch sectors, edit, reset and validate the selected
 * menu, and Save writes menu, screen and switch so that a later Load shows them.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using Talrotro.Util;
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    /// <summary>Gives each test a registry root and a smart-tag menu folder of its own, removed afterwards.</summary>
    public abstract class OwnSmartTagStore : RegistryRoot
    {
        /// <summary>
        /// The previous values are captured at construction so that Dispose can put the process
        /// environment back for the next test.
        /// </summary>
        readonly string oldMenuDir = Environment.GetEnvironmentVariable("TALROTRO_SMART_TAG_MENU_DIR");
        readonly string oldCommonFiles = Environment.GetEnvironmentVariable("CommonProgramFiles");
        /// <summary>
        /// Format "N" gives the GUID as 32 hex digits without hyphens, so each test gets a folder
        /// name of its own.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "smarttag-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Starts true, so the model's Enabled follows the stored setting unless a test turns
        /// recognition off.
        /// </summary>
        protected readonly Application Excel = new Application { SmartTagsRecognized = true };

        protected OwnSmartTagStore()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("TALROTRO_SMART_TAG_MENU_DIR", Folder);
            // Where Excel's smart-tag installer would be; there is none here.
            Environment.SetEnvironmentVariable("CommonProgramFiles", Folder);
        }

        /// <summary>
        /// A new setting object is built on every access, so the test keeps no setting object
        /// between uses.
        /// </summary>
        protected static ISetting<int> ScreenId
        {
            get { return new PersistentSettingRegistry<int>(new TalrotroRegistryKey<HKeyCurrentUser>(@"Office Tools\Settings", false), "ddeScreenId", 0); }
        }

        protected static SmartTagMenu Default
        {
            get { return SmartTagMenuSerializer.DefaultMenu; }
        }

        /// <summary>
        /// Base cleanup runs first, then the environment variables are restored and the temp folder
        /// is deleted recursively along with everything the test saved in it.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Environment.SetEnvironmentVariable("TALROTRO_SMART_TAG_MENU_DIR", oldMenuDir);
            Environment.SetEnvironmentVariable("CommonProgramFiles", oldCommonFiles);
            Directory.Delete(Folder, true);
        }
    }

    public class SmartTagModelTests : OwnSmartTagStore
    {
        [Fact]
        public void LoadWithNoSavedMenuShowsTheDefaultAndWritesScreenOne()
        {
            // Preset to 3 so the assertion below proves Load writes screen 1 when nothing is
            // saved, rather than leaving an untouched value.
            ScreenId.Value = 3;
            var model = SmartTagModel.Load(Excel);
            Assert.Equal(MARKETSECTOR.EQUITY, model.CurrentMarketSector);
            Assert.Equal(Default.EquityMenuItem, model.SelectedMenu.MarketSectorMenuItems);
            Assert.Equal(1, ScreenId.Value);
            Assert.True(model.Enabled);
        }

        [Fact]
        public void SwitchingSectorShowsItsSavedOrDefaultMenu()
        {
            // Only the Govt list is saved, so one test covers both paths: Govt shows the saved
            // items, and Corp, with nothing saved, falls back to its default.
            SmartTagMenuWebServiceSerializer.SerializedSmartTagMenu(new SmartTagMenu { Screen = 2, GovtMenuItem = new[] { "HP", "DES" } });
            var model = SmartTagModel.Load(Excel);
            int changes = 0;
            model.MarketSectorChanged += (s, e) => changes++;

            model.CurrentMarketSector = MARKETSECTOR.GOVT;
            Assert.Equal(new[] { "HP", "DES" }, model.SelectedMenu.MarketSectorMenuItems);
            model.CurrentMarketSector = MARKETSECTOR.CORP;
            Assert.Equal(Default.CorpMenuItem, model.SelectedMenu.MarketSectorMenuItems);
            Assert.Equal(2, changes);
        }

        [Fact]
        public void EditingTheSelectedMenuStoresItInTheUsersMenu()
        {
            var model = SmartTagModel.Load(Excel);
            // Traced from the default equity list DES, GP, CN, FA: Add gives DES, GP, CN, FA, HP;
            // Remove GP gives DES, CN, FA, HP; Reorder(0, 1) swaps the first two to give CN, DES,
            // FA, HP.
            model.SelectedMenu.Add("HP");
            model.SelectedMenu.Remove("GP");
            model.SelectedMenu.Reorder(0, 1);
            var expected = new[] { "CN", "DES", "FA", "HP" };
            Assert.Equal(expected, model.UserMenus.EquityMenuItem);

            // an edited menu stays when the user looks at another sector and comes back
            model.CurrentMarketSector = MARKETSECTOR.INDEX;
            model.CurrentMarketSector = MARKETSECTOR.EQUITY;
            Assert.Equal(expected, model.SelectedMenu.MarketSectorMenuItems);
        }

        [Fact]
        public void ResetMenuReturnsToTheDefault()
        {
            var model = SmartTagModel.Load(Excel);
            model.SelectedMenu.Add("HP");
            int resets = 0;
            model.MenuReset += (s, e) => resets++;

            // Reset clears the user's equity list to null rather than copying the default into it,
            // and raises MenuReset once.
            model.ResetMenu();
            Assert.Equal(Default.EquityMenuItem, model.SelectedMenu.MarketSectorMenuItems);
            Assert.Null(model.UserMenus.EquityMenuItem);
            Assert.Equal(1, resets);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(5)]
        public void SelectedScreenRefusesAllButOneToFour(int screen)
        {
            var model = SmartTagModel.Load(Excel);
            // Set to a valid 4 first, so the later check shows the refused value left the screen
            // unchanged instead of at its starting value.
            model.SelectedScreen = 4;
            Assert.Throws<ArgumentException>(() => model.SelectedScreen = screen);
            Assert.Equal(4, model.SelectedScreen);
        }

        [Fact]
        public void RecommendedFunctionsFollowTheSector()
        {
            var model = SmartTagModel.Load(Excel);
            Assert.Equal(SmartTagMenuSerializer.RecommendedFunctions.EquityMenuItem, model.RecommendedFunctions);
            model.CurrentMarketSector = MARKETSECTOR.M_MKT;
            Assert.Equal(SmartTagMenuSerializer.RecommendedFunctions.MMktMenuItem, model.RecommendedFunctions);
        }

        [Fact]
        public void ValidateIsFalseForAnEmptyMenu()
        {
            var model = SmartTagModel.Load(Excel);
            Assert.True(model.Validate());
            // Remove also takes the whole item list, which empties the menu.
            model.SelectedMenu.Remove(model.SelectedMenu.MarketSectorMenuItems);
            Assert.False(model.Validate());
        }

        [Fact]
        public void SaveStoresMenuScreenAndSwitchAndTheNextLoadShowsThem()
        {
            var model = SmartTagModel.Load(Excel);
            model.SelectedMenu.Add("HP");
            model.SelectedScreen = 3;
            // All three values are changed, so Save has something to write for menu, screen and
            // switch alike.
            model.Enabled = false;
            model.Save(Excel);

            Assert.Equal(3, ScreenId.Value);
            Assert.False(RegistrySettings.SmartTagEnabled.Value);
            // Reset to 1 before loading, so the next assertions show Load writes the saved screen
            // 3 back to the registry.
            ScreenId.Value = 1;
            var next = SmartTagModel.Load(Excel);
            Assert.Equal(new[] { "DES", "GP", "CN", "FA", "HP" }, next.SelectedMenu.MarketSectorMenuItems);
            Assert.Equal(3, next.SelectedScreen);
            Assert.Equal(3, ScreenId.Value);
            Assert.False(next.Enabled);
        }

        [Fact]
        public void SaveWithoutChangesWritesNothing()
        {
            // With recognition off the loaded model is disabled although the stored setting is
            // true; saving that unchanged state must neither write false to the setting nor create
            // a saved menu.
            Excel.SmartTagsRecognized = false;
            var model = SmartTagModel.Load(Excel);
            Assert.False(model.Enabled);
            model.Save(Excel);
            Assert.True(RegistrySettings.SmartTagEnabled.Value);
            Assert.Null(SmartTagMenuWebServiceSerializer.DeserilializeSmartTagMenu());
        }
    }
}
