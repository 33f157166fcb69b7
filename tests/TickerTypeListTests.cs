/*
 * Tests the ticker-type list: its five embedded entries and their deprecated flags, finding a
 * qualifier as the last or next-to-last word of a security, and parsing a name with or without
 * regard to case. Every failed lookup leaves the out value null.
 */
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class TickerTypeListTests
    {
        private readonly TickerTypeList list = new TickerTypeList();

        [Fact]
        public void LoadsTheEmbeddedList()
        {
            Assert.Equal(5, list.List.Length);
            TickerType first = list.List[0];
            Assert.Equal("Generic", first.Name);
            Assert.Equal(QUALIFIER.GRNCY, first.Value);
            Assert.False(first.Deprecated);
            Assert.Equal(QUALIFIER.REGIONAL, list.List[4].Value);
            Assert.True(list.List[4].Deprecated);
        }

        [Theory]
        [InlineData("IBM US Equity PRIMARY", QUALIFIER.PRIMARY)]
        [InlineData("XYZ Corp otc Pricing", QUALIFIER.OTC)]
        public void TryExtractTickerTypeFindsTheLastOrNextToLastToken(string security, QUALIFIER expected)
        {
            TickerType tickerType;
            // "PRIMARY" is the last word of its input while "otc" is next to last and lowercase,
            // so both positions and case-insensitive matching are covered.
            Assert.True(list.TryExtractTickerType(security, out tickerType));
            Assert.Equal(expected, tickerType.Value);
            // Equality ignores Name, since a TickerType with a made-up name equals the one found.
            Assert.Equal(new TickerType("any name", expected, false), tickerType);
        }

        [Theory]
        [InlineData(" IBM ")]
        [InlineData("IBM US Equity")]
        [InlineData("OTC Equity")]
        public void TryExtractTickerTypeReportsNone(string security)
        {
            TickerType tickerType;
            Assert.False(list.TryExtractTickerType(security, out tickerType));
            Assert.Null(tickerType);
        }

        [Fact]
        public void TryParseIgnoresCaseOnlyWhenAsked()
        {
            TickerType tickerType;
            Assert.True(list.TryParse("composite", true, out tickerType));
            Assert.Equal(QUALIFIER.COMPOSITE, tickerType.Value);
            // The list holds this name in other case, so an exact-case parse finds nothing.
            Assert.False(list.TryParse("composite", false, out tickerType));
            Assert.Null(tickerType);
        }
    }
}
