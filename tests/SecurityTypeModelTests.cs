/*
 * Checks that the security-type model offers the five ticker types of the embedded list and that
 * picking a new qualifier raises QualifierUpdated with it and sets IsQualifierUpdated.
 */
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class SecurityTypeModelTests
    {
        [Fact]
        public void OffersTheTickerTypesAndReportsAQualifierChange()
        {
            var model = new SecurityTypeModel(MARKETSECTOR.EQUITY, QUALIFIER.GRNCY);
            Assert.Equal(5, model.TickerTypes.List.Length);

            // Nullable, so the assertion can tell an event that never fired (still null) from one
            // that did.
            QUALIFIER? updated = null;
            model.QualifierUpdated += qualifier => updated = qualifier;
            model.SelectedQualifier = QUALIFIER.OTC;
            Assert.Equal(QUALIFIER.OTC, updated);
            Assert.True(model.IsQualifierUpdated);
        }
    }
}
