/*
 * Checks EqfdmFieldDescriptionRequest and EqfdmTransparencyPeriodNotesRequest against the
 * FundamentalsStandIn fixture. Each helper builds a request with logged.Add as its error logger,
 * runs it for one security and field, and returns its code with the text.
 */
using System.Collections.Generic;
using eqfdmsrv;
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class FieldDescriptionAndPeriodNotesTests : IClassFixture<FundamentalsStandIn>
    {
        private static readonly Security Ibm = new Security("IBM US Equity");
        private readonly List<ErrorInfoResponse> logged = new List<ErrorInfoResponse>();

        private int Describe(Security security, string fieldId, out string text)
        {
            // The logger goes to the constructor here, unlike the transparency request, which
            // takes it per Execute.
            using (var request = new EqfdmFieldDescriptionRequest(logged.Add))
                return request.Execute(security, "", 1, "USD", "MostRecent", "Y", fieldId, "2023", "4", out text);
        }

        private int Notes(Security security, string fiscalYear, string fiscalPeriod, out string text)
        {
            using (var request = new EqfdmTransparencyPeriodNotesRequest(logged.Add))
                return request.Execute(security, "", 1, "USD", "MostRecent", "Y", "SALES_REV_TURN", fiscalYear, fiscalPeriod, out text);
        }

        [Fact]
        public void FieldDescriptionAndPeriodNotesAnswerTheText()
        {
            string description, notes;

            Assert.Equal(0, Describe(Ibm, "SALES_REV_TURN", out description));
            // Notes take a numeric year and a numeric quarter: 2023 and 4 answer FY 2023 Q4.
            Assert.Equal(0, Notes(Ibm, "2023", "4", out notes));

            Assert.StartsWith("Revenue:", description);
            Assert.StartsWith("FY 2023 Q4:", notes);
            Assert.Empty(logged);
        }

        [Fact]
        public void AnUnknownSecurityReturns1AndHandsTheErrorToTheLogger()
        {
            var unknown = new Security("NOPE US Equity");
            string description, notes;

            Assert.Equal(1, Describe(unknown, "SALES_REV_TURN", out description));
            Assert.Equal(1, Notes(unknown, "2023", "4", out notes));

            // Each of the two requests logs one error naming the unknown security.
            Assert.Equal(2, logged.Count);
            Assert.All(logged, e => Assert.True(e.ErrorCode > 0 && e.ErrorMessage.Contains("NOPE US Equity")));
            // Both texts come back empty when the security is unknown.
            Assert.Equal("", description + notes);
        }

        [Theory]
        [InlineData("FY2023", "4")]
        [InlineData("2023", "Q4")]
        public void PeriodNotesRefuseANonNumericYearOrPeriod(string fiscalYear, string fiscalPeriod)
        {
            string notes;

            // A year such as FY2023 or a period such as Q4 is refused with the close code, and no
            // text is returned.
            Assert.Equal((int)BSCRetCode.close, Notes(Ibm, fiscalYear, fiscalPeriod, out notes));
            Assert.Equal("", notes);
        }
    }
}
