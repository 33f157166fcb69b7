/*
 * Checks EqfdmTransparencyRequest against the FundamentalsStandIn fixture. The Execute and
 * ExecuteArd helpers send BDP, BDH or ARD requests and keep the response, the applicable flag and
 * any logged errors. Registry flags set by Enable switch message versions, overrides and date
 * injection. Dispose deletes them after each test so they do not carry over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using eqfdmsrv;
using Microsoft.Win32;
using Talrotro.OfficeTools.DataModel.ArdService3;
using Talrotro.Util;
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    /// <summary>
    /// The fixture is shared by all tests in the class, while logged, response and applicable are
    /// fresh for each test.
    /// </summary>
    public class EqfdmTransparencyRequestTests : IClassFixture<FundamentalsStandIn>, IDisposable
    {
        private const string Ibm = "IBM US Equity";
        private const string ParentOnly = "9990 JT Equity";
        /// <summary>
        /// A segment field id, passed as it stands.
        /// </summary>
        private const string Software = "segp;null;SWR;null;1;1";

        /// <summary>
        /// logged.Add is handed to each request as its error logger, so errors in a response can be
        /// asserted.
        /// </summary>
        private readonly List<ErrorInfoResponse> logged = new List<ErrorInfoResponse>();
        private IGetTransparencyResponse response;
        private bool applicable;

        public void Dispose()
        {
            // Removes every flag Enable wrote; false means no exception when the key was never
            // created.
            Registry.CurrentUser.DeleteSubKeyTree(TalrotroRegistryKey<HKeyCurrentUser>.Root + @"\API\Settings", false);
        }

        private static void Enable(string flag)
        {
            // The setting defaults to false, and writing Value stores true under API\Settings for
            // the current user.
            new PersistentSettingRegistry<bool>(new TalrotroRegistryKey<HKeyCurrentUser>("API\\Settings", false), flag, false).Value = true;
        }

        /// <summary>
        /// A BDP request passes no periodicity, while a BDH request asks for Annually. Year 2023,
        /// period FY, USD and the other arguments stay fixed.
        /// </summary>
        private int Execute(bool isBdp, string security, string fieldId, string start = null, string end = null, Dictionary<string, string> overrides = null)
        {
            using (var request = new EqfdmTransparencyRequest())
                return request.Execute(new Security(security), fieldId, "2023", "FY", "FY", null, isBdp ? null : "Annually", CalendarTypeXSD.Company,
                    start, end, 0, ParentConsolidatedChoice.Consolidated, FilingStatusType.MostRecent, "USD", "42", isBdp, overrides, logged.Add,
                    out response, out applicable);
        }

        private string Items()
        {
            // Flattens each item to "year field operation value", joined by commas, so a whole
            // response can be compared as one string.
            return string.Join(",", response.transparencyTreeData.Select(t => t.fiscalYear + " " + t.fieldId + " " + t.operationId + " " + t.value));
        }

        private static int ExecuteArd(string security, string fiscalYear, out string baseUrl, out string[] labels, out string[] formulas, out string[] texts)
        {
            // The ARD overload is called through ITransparencyRequest, and it returns its results
            // as parallel label, formula and text arrays.
            using (ITransparencyRequest request = new EqfdmTransparencyRequest())
                return request.Execute(new Security(security), TemplateLevelEnum.TalrotroFundamentals, 1, "USD", FilingStatusEnum.MostRecent,
                    ConsolidationLevelEnum.Consolidated, "GROSS_PROFIT", fiscalYear, "FY", out baseUrl, out labels, out formulas, out texts);
        }

        [Fact]
        public void BdpAndBdhRequestsAnswerTheItemsOfTheFieldForThePeriod()
        {
            // A BDP request without a period answers the field's latest fiscal year.
            Assert.Equal(0, Execute(true, ParentOnly, "SALES_REV_TURN"));
            // For ParentOnly the request reports not applicable, yet it still answers items.
            Assert.False(applicable);
            Assert.Equal("2024 SALES_REV_TURN = 46120,2024 SALES_OF_GOODS + 43000,2024 SALES_OF_SERVICES + 3120", Items());

            Assert.Equal(0, Execute(false, Ibm, "GROSS_PROFIT", "FY2022", "FY2023"));
            Assert.True(applicable);
            // The range FY2022 to FY2023 gives each year's total followed by its operands, for
            // example 60530 - 27842 = 32688.
            Assert.Equal("2022 GROSS_PROFIT = 32688,2022 SALES_REV_TURN + 60530,2022 IS_COGS_TO_FE_AND_PP_AND_G - 27842,"
                + "2023 GROSS_PROFIT = 34300,2023 SALES_REV_TURN + 61860,2023 IS_COGS_TO_FE_AND_PP_AND_G - 27560", Items());
            Assert.Equal("USD", response.transparencyTreeData[0].currency);
            Assert.Empty(logged);
        }

        [Fact]
        public void ASegmentFieldGoesThroughItsSeedToAOneItemSegmentResponse()
        {
            Assert.Equal(0, Execute(false, Ibm, Software));

            Assert.Equal("Segment", response.summary);
            GetTransparencyData item = Assert.Single(response.transparencyTreeData);
            Assert.Equal("2023 FY PGDL_SOFTWARE-1 Software 26308 USD Millions IBM-2023-10K;IBM-2023-10K-SEG", string.Join(" ",
                item.fiscalYear, item.fiscalPeriod, item.fieldId, item.fieldDescription, item.value, item.currency, item.units, item.ardXmlId));
        }

        [Theory]
        [InlineData(false, typeof(GetTransparencyResponseWrapperV2))]
        [InlineData(true, typeof(GetTransparencyResponseWrapper))]
        public void TheMessagesAreV2UnlessTheSettingDisablesThem(bool disableV2, Type expected)
        {
            if (disableV2)
                Enable("IsDisabledV2TransparencyRequest");

            Assert.Equal(0, Execute(true, Ibm, "GROSS_PROFIT"));
            Assert.IsType(expected, response);
            // The BDP GROSS_PROFIT answer has its total and two operands, three items in either
            // message version.
            Assert.Equal(3, response.transparencyTreeData.Length);

            Assert.Equal(0, Execute(false, Ibm, Software));
            Assert.IsType(expected, response);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void BdhOverridesAreSentUnlessTheSettingDisablesThem(bool disableOverrides)
        {
            var overrides = new Dictionary<string, string> { { "EQY_FUND_CRNCY", "EUR" } };
            if (disableOverrides)
                Enable("IsDisabledV2TransparencyOverrides");

            Execute(false, Ibm, "GROSS_PROFIT", "FY2023", "FY2023", overrides);
            Assert.Equal(!disableOverrides, response.summary.Contains("overrides EQY_FUND_CRNCY=EUR"));

            // The setting is the BDH request's only: a BDP request sends its overrides still.
            Execute(true, Ibm, "GROSS_PROFIT", overrides: overrides);
            Assert.Contains("overrides EQY_FUND_CRNCY=EUR", response.summary);
        }

        [Theory]
        [InlineData(false, "2023 GROSS_PROFIT = 34300")]
        [InlineData(true, "2022 GROSS_PROFIT = 32688")]
        public void BdpTakesTheFiscalYearAndPeriodFromTheOverridesWhenTheSettingInjectsThem(bool inject, string first)
        {
            if (inject)
                Enable("IsEnabledForInjectDateOverridesInDTRequest");

            // The overrides ask for FY2022. Only with the inject setting on do they replace the
            // fixed 2023, so the first item changes year.
            Assert.Equal(0, Execute(true, Ibm, "GROSS_PROFIT", overrides: new Dictionary<string, string> { { "EQY_FUND_YEAR", "2022" }, { "EQY_FUND_PERIOD", "FY" } }));

            Assert.StartsWith(first + ",", Items());
        }

        [Fact]
        public void AnErrorInTheResponseReachesTheErrorLogger()
        {
            // The response still reaches the caller.
            Assert.Equal(0, Execute(false, Ibm, "GROSS_PROFIT", "FY2019", "FY2019"));

            // FY2019 has no transparency for IBM; its error reaches the logger and the call still
            // returns 0.
            ErrorInfoResponse error = Assert.Single(logged);
            Assert.True(error.ErrorCode > 0);
            Assert.Contains("No transparency of GROSS_PROFIT for IBM US Equity", error.ErrorMessage);
        }

        [Theory]
        [InlineData(true, "NOPE US Equity", "GROSS_PROFIT")]
        [InlineData(false, "NOPE US Equity", Software)]
        [InlineData(false, Ibm, "segp;null;SWR;null;1;2")]
        [InlineData(false, Ibm, "segp;null;CNS;null;2;1")]
        public void AnUnknownSecurityAMissingSeedOrASegmentWithoutTransparencyReturns1(bool isBdp, string security, string fieldId)
        {
            // Each case returns 1: an unknown security for BDP or a segment, a segment whose seed
            // is missing, and a segment without transparency.
            Assert.Equal(1, Execute(isBdp, security, fieldId));
        }

        [Fact]
        public void TheArdOverloadAnswersTheBaseUrlAndTheLabelsFormulasAndTextsOfThePeriod()
        {
            string baseUrl;
            string[] labels, formulas, texts;

            Assert.Equal(0, ExecuteArd(Ibm, "2022", out baseUrl, out labels, out formulas, out texts));

            // The base URL points at the filing document for the requested year.
            Assert.Equal("http://portal.example/ard_viewer/RenderWithSrcDoc.do?type=doc&doc=IBM-2022-10K", baseUrl);
            // Labels, formulas and texts are parallel arrays, one entry per item: the total first,
            // then its operands.
            Assert.Equal(new[] { "Gross Profit", "Revenue", "Cost of Revenue" }, labels);
            Assert.Equal(new[] { "=", "+", "-" }, formulas);
            Assert.Equal(new[] { "32688", "60530", "27842" }, texts);
        }

        [Theory]
        [InlineData("NOPE US Equity", "2022")]
        [InlineData(Ibm, "2019")]
        public void TheArdOverloadReturns1ForAnUnknownSecurityOrAPeriodWithoutItems(string security, string fiscalYear)
        {
            string baseUrl;
            string[] labels, formulas, texts;

            Assert.Equal(1, ExecuteArd(security, fiscalYear, out baseUrl, out labels, out formulas, out texts));
            // On failure no base URL is set.
            Assert.Null(baseUrl);
        }
    }
}
