/*
 * Tests XsdFactory's static settings, which every encoder and decoder it creates afterwards picks
 * up: a validating decoder refuses bytes after the encoded value, type properties set the
 * constructed-of switches, and unknown rules or property names throw ArgumentException. Each test
 * that changes a setting restores it in finally, since a leftover value would alter the other
 * tests.
 */
using System;
using System.Formats.Asn1;
using ber;
using OSS.Asn1rt;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    /// <summary>XsdFactory: the BER rules and the encoder, decoder and type properties it hands to what it creates.</summary>
    public class XsdFactoryTests
    {
        [Fact]
        public void DecodersRefuseTrailingDataWhileValidating()
        {
            IEncoder encoder = XsdFactory.CreateEncoder();
            encoder.Encode(new BasvProxyConnectorTests.BerInner { Count = 7, Label = "x" });
            // The copy is two bytes longer than the encoding, leaving trailing data after the
            // value.
            byte[] data = new byte[encoder.Data.Length + 2];
            encoder.Data.CopyTo(data, 0);

            Assert.Throws<AsnContentException>(() => XsdFactory.CreateDecoder().Decode(data, new BasvProxyConnectorTests.BerInner()));

            XsdFactory.SetDecoderProperty("validating", "false");
            try
            {
                var decoded = new BasvProxyConnectorTests.BerInner();
                // With validation off the same bytes decode and the trailing data is ignored.
                XsdFactory.CreateDecoder().Decode(data, decoded);
                Assert.Equal(7, decoded.Count);
                Assert.Equal("x", decoded.Label);
            }
            finally
            {
                XsdFactory.SetDecoderProperty("validating", "true");
            }
        }

        [Fact]
        public void TypePropertiesSetTheConstructedOfSwitches()
        {
            XsdFactory.SetTypeProperty("postDecodingForConstructedOf", "true");
            try
            {
                Assert.True(XsdFactory.IsPostDecodingForConstructedOf());
                // Setting the post-decoding switch leaves the pre-encoding one off.
                Assert.False(XsdFactory.IsPreEncodingForConstructedOf());
            }
            finally
            {
                XsdFactory.SetTypeProperty("postDecodingForConstructedOf", "false");
            }
        }

        [Fact]
        public void UnknownRulesAndPropertiesAreRefused()
        {
            // Rule names are accepted in any case and reported upper-case; a refused name leaves
            // the old rule in place.
            XsdFactory.EncodingRules = "ber";
            Assert.Equal("BER", XsdFactory.EncodingRules);
            Assert.Throws<ArgumentException>(() => XsdFactory.EncodingRules = "PER");
            Assert.Equal("BER", XsdFactory.EncodingRules);
            Assert.Throws<ArgumentException>(() => XsdFactory.SetEncoderProperty("resolvingContent", "true"));
            Assert.Throws<ArgumentException>(() => XsdFactory.GetDecoderProperty("unknown"));
            // "validating" is taken as a decoder property above but refused as a type property, so
            // each property name belongs to one kind only.
            Assert.Throws<ArgumentException>(() => XsdFactory.SetTypeProperty("validating", "true"));
        }
    }
}
