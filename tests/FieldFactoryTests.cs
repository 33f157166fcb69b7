/*
 * Checks that FieldFactory serves a MetadataFieldFactory whose timeout comes from the
 * MetadataService app setting. It uses ConfigVariant to run against a config with that setting
 * removed or malformed. It also checks that the union factory adds the Value field only where the
 * metadata lacks one.
 */
using System;
using Talrotro.Util;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class FieldFactoryTests
    {
        /// <summary>
        /// Host derives from MarshalByRefObject, so ConfigVariant can create it in a domain with
        /// the changed config and the test can call it from outside.
        /// </summary>
        public class Host : MarshalByRefObject
        {
            public int MetadataTimeout()
            {
                return ((MetadataFieldFactory)FieldFactory.GetFieldFactory()).Timeout;
            }
        }

        [Fact]
        public void GetFieldFactoryServesTheMetadataWithTheConfiguredTimeout()
        {
            var factory = FieldFactory.GetFieldFactory();

            // 30000 is the value set in the tests' own config.
            Assert.Equal(30000, ((MetadataFieldFactory)factory).Timeout);
            Assert.Equal("Last Price", factory.GetField("PX_LAST").Description);
        }

        [Fact]
        public void MetadataTimeoutDefaultsWhenUnsetAndMustBeANumber()
        {
            // With the setting removed, the timeout falls back to 60000.
            using (var unset = new ConfigVariant("appSettings", "MetadataService", null))
                Assert.Equal(60000, unset.Create<Host>().MetadataTimeout());
            using (var word = new ConfigVariant("appSettings", "MetadataService", "a minute"))
                Assert.Throws<FormatException>(() => word.Create<Host>().MetadataTimeout());
        }

        [Fact]
        public void UnionAnswersValueOnlyWhereTheMetadataHasNone()
        {
            var union = FieldFactory.GetFieldFactoryUnion();

            Assert.Equal("Value", FieldFactory.ValueField().Mnemonic);
            // The union matches VALUE in any letter case, and it returns the very instance
            // ValueField gives.
            Assert.Same(FieldFactory.ValueField(), union.GetField("vALUE"));
            Assert.Same(FieldFactory.ValueField(), union["VALUE"]);
            Assert.Equal("Last Price", union["px_last"].Description);
            Assert.Equal("Dividend History", union.GetField("DVD_HIST").Description);
            // Only the exact mnemonic matches; VALUES finds nothing, and neither does an unknown
            // field.
            Assert.Null(union.GetField("VALUES"));
            Assert.Null(union["NO_SUCH_FIELD"]);
        }
    }
}
