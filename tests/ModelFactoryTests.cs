/*
 * Checks that ModelFactory builds security type and source models from the stored settings. It
 * also checks that later selections are written back only when the model was built to consider
 * remembering and the remember setting is on. Through RegistryRoot each test works in its own new
 * registry key. The starting values here are therefore what an empty key yields, and nothing
 * carries over between tests.
 */
using System;
using Talrotro.Util;
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class ModelFactoryTests : RegistryRoot
    {
        [Fact]
        public void ModelsStartFromTheStoredSettings()
        {
            Assert.Equal(MARKETSECTOR.EQUITY, ModelFactory.CreateSecurityTypeModel(true).SelectedSector);
            Assert.Equal(QUALIFIER.GRNCY, ModelFactory.CreateSecurityTypeModel(true).SelectedQualifier);
            Assert.Equal(string.Empty, ModelFactory.CreateSecuritySourceModel(true).SelectedSource);

            RegistrySettings.InitMarketSector.Value = MARKETSECTOR.CORP;
            RegistrySettings.DefaultQualifier.Value = QUALIFIER.OTC;
            RegistrySettings.DefaultSource.Value = "NW";

            // Built with false, the model still starts from the stored settings, so the flag
            // decides only whether selections are written back.
            SecurityTypeModel type = ModelFactory.CreateSecurityTypeModel(false);
            Assert.Equal(MARKETSECTOR.CORP, type.SelectedSector);
            Assert.Equal(QUALIFIER.OTC, type.SelectedQualifier);
            Assert.Equal("NW", ModelFactory.CreateSecuritySourceModel(false).SelectedSource);
        }

        /// <summary>
        /// Only the case where both flags are true stores the choices. Either flag alone being
        /// false leaves the next model at the empty-key defaults.
        /// </summary>
        [Theory]
        [InlineData(true, true, true)]
        [InlineData(true, false, false)]
        [InlineData(false, true, false)]
        public void ChoicesAreStoredOnlyWhileRemembering(bool considerRemembering, bool remember, bool stored)
        {
            RegistrySettings.RememberSecuritySettings.Value = remember;

            SecurityTypeModel type = ModelFactory.CreateSecurityTypeModel(considerRemembering);
            type.SelectedSector = MARKETSECTOR.GOVT;
            type.SelectedQualifier = QUALIFIER.PRIMARY;
            ModelFactory.CreateSecuritySourceModel(considerRemembering).SelectedSource = "PORTFOLIO";

            // Built with true, this fresh model shows what the earlier one wrote, if anything.
            SecurityTypeModel next = ModelFactory.CreateSecurityTypeModel(true);
            Assert.Equal(stored ? MARKETSECTOR.GOVT : MARKETSECTOR.EQUITY, next.SelectedSector);
            Assert.Equal(stored ? QUALIFIER.PRIMARY : QUALIFIER.GRNCY, next.SelectedQualifier);
            Assert.Equal(stored ? "PORTFOLIO" : string.Empty, ModelFactory.CreateSecuritySourceModel(true).SelectedSource);
        }

        [Fact]
        public void TurningRememberingOffStopsStoring()
        {
            RegistrySettings.RememberSecuritySettings.Value = true;
            SecurityTypeModel type = ModelFactory.CreateSecurityTypeModel(true);
            type.SelectedQualifier = QUALIFIER.COMPOSITE;

            // The remember setting is checked on each change, not only when the model is built, so
            // the OTC choice below is not stored.
            RegistrySettings.RememberSecuritySettings.Value = false;
            type.SelectedQualifier = QUALIFIER.OTC;

            Assert.Equal(QUALIFIER.COMPOSITE, ModelFactory.CreateSecurityTypeModel(true).SelectedQualifier);
        }
    }
}
