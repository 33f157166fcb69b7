/*
 * Checks FieldInfoField, which wraps fields service search results. Real results come from the
 * HfnStandIn through the fields service proxy. Hand-built results cover data-source flags and
 * missing attributes. Equality is compared by mnemonic across FieldInfoField, FieldIdentityField
 * and FakeField.
 */
using System.Linq;
using Talrotro.Api.FieldsProxy;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class FieldInfoFieldTests
    {
        [Fact]
        public void FoundFieldsAreWrapped()
        {
            using (new HfnStandIn())
            using (var proxy = FieldServiceProxyFactory.GetFieldsServiceProxy())
            {
                // Reuses the lookup helper of FieldsServiceProxyTests, and results come back in
                // request order.
                var found = FieldsServiceProxyTests.LookUp(proxy, "px_last", "DVD_HIST").Fields;
                var price = new FieldInfoField(found[0]);
                var history = new FieldInfoField(found[1]);

                // The mnemonic keeps the case it was requested in.
                Assert.Equal("px_last", price.Mnemonic);
                Assert.Equal("Last Price", price.Description);
                Assert.StartsWith("The last price the security traded at", price.ExtendedDescription);
                Assert.Equal((int)CalcrtType.REAL, price.DataType);
                Assert.False(price.IsBulkData);
                // Obsolete mnemonics are the field's older names, here LAST_PRICE.
                Assert.Equal(new[] { "LAST_PRICE" }, price.GetObsoleteMnemonics());
                Assert.Equal("DVD_HIST", history.Mnemonic);
                Assert.True(history.IsBulkData);
                var overrides = history.GetOverrides();
                // Overrides come back as FieldIdentityField wrappers in the service's order.
                Assert.All(overrides, o => Assert.IsType<FieldIdentityField>(o));
                Assert.Equal(new[] { "DVD_START_DT", "DVD_END_DT" }, overrides.Select(o => o.Mnemonic));
                Assert.Equal("Dividend Start Date", overrides[0].Description);
            }
        }

        [Fact]
        public void DataSourceFlagsAnswerTheSourceQuestions()
        {
            var intraday = new FieldInfoField(new FieldsSearchResponseInfo
            {
                Identity = new FieldIdentity { Mnemonic = "PX_LAST" },
                Attributes = new FieldAttributes { ApiDatasourceFlags = new[] { ApiDatasource.RealTime, ApiDatasource.Intraday } }
            });
            var noAttributes = new FieldInfoField(new FieldsSearchResponseInfo { Identity = new FieldIdentity { Mnemonic = "NAME" } });

            // Each flag is true only when its ApiDatasource value is listed: RealTime and Intraday
            // here, so historical and static are false.
            Assert.Equal(new[] { true, false, true, false },
                new[] { intraday.IsRealTime, intraday.IsHistorical, intraday.IsIntraday, intraday.IsStatic });
            // Without attributes every flag is false, and DataType is 0.
            Assert.Equal(new[] { false, false, false, false, false },
                new[] { noAttributes.IsRealTime, noAttributes.IsHistorical, noAttributes.IsIntraday, noAttributes.IsStatic, noAttributes.IsBulkData });
            Assert.Equal(0, noAttributes.DataType);
        }

        [Fact]
        public void FieldsAreEqualByMnemonicAcrossFieldKinds()
        {
            var info = new FieldInfoField(new FieldsSearchResponseInfo { Identity = new FieldIdentity { Mnemonic = "PX_LAST" } });
            var identity = new FieldIdentityField(new FieldIdentity { Mnemonic = "PX_LAST", Definition = "Last Price" });
            var requested = new FieldIdentityField(new FieldIdentity { Mnemonic = "PX_LAST", RequestedMnemonic = "px_last" });

            // Equality holds both ways across kinds, and equal fields share a hash code, so they
            // can be mixed as dictionary keys.
            Assert.True(info.Equals(identity));
            Assert.True(identity.Equals(info));
            Assert.True(info.Equals(new FakeField("PX_LAST")));
            Assert.Equal(info.GetHashCode(), identity.GetHashCode());
            // The same PX_LAST identity with RequestedMnemonic px_last is not equal.
            Assert.False(info.Equals(requested));
            // A bare string with the same mnemonic is not a field, so it is never equal.
            Assert.False(info.Equals("PX_LAST"));
        }
    }
}
