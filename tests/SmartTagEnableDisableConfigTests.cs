/*
 * Checks the switch that joins the stored smart-tag setting with Excel's SmartTagsRecognized flag:
 * it reads as enabled only when both are true, turning it on sets both, and turning it off writes
 * only the stored setting.
 */
using Talrotro.Util;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class SmartTagEnableDisableConfigTests : OwnSmartTagStore
    {
        /// <summary>
        /// Only the true/true row yields enabled; either flag false is enough to read as disabled.
        /// </summary>
        [Theory]
        [InlineData(true, true, true)]
        [InlineData(true, false, false)]
        [InlineData(false, true, false)]
        public void EnabledNeedsTheSettingAndExcelRecognizingSmartTags(bool setting, bool recognized, bool enabled)
        {
            RegistrySettings.SmartTagEnabled.Value = setting;
            Excel.SmartTagsRecognized = recognized;
            Assert.Equal(enabled, new SmartTagEnableDisableConfig(RegistrySettings.SmartTagEnabled, Excel).Enabled);
        }

        [Fact]
        public void EnablingTurnsRecognitionOnAndStoresTheSetting()
        {
            RegistrySettings.SmartTagEnabled.Value = false;
            Excel.SmartTagsRecognized = false;
            new SmartTagEnableDisableConfig(RegistrySettings.SmartTagEnabled, Excel).Enabled = true;
            Assert.True(Excel.SmartTagsRecognized);
            Assert.True(RegistrySettings.SmartTagEnabled.Value);
        }

        [Fact]
        public void DisablingStoresTheSettingOnly()
        {
            // Excel starts with SmartTagsRecognized true from OwnSmartTagStore, so the second
            // assertion shows that disabling leaves Excel's recognition untouched.
            new SmartTagEnableDisableConfig(RegistrySettings.SmartTagEnabled, Excel).Enabled = false;
            Assert.False(RegistrySettings.SmartTagEnabled.Value);
            Assert.True(Excel.SmartTagsRecognized);
        }
    }
}
