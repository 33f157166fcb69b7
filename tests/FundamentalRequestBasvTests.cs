/*
 * Runs FundamentalRequestBasv against the fundamentals data HfnStandIn answers, using Ibm, a
 * security with a consolidated level, and ParentOnly, whose only level is the parent. The class
 * fixture keeps HfnStandIn and the registry root alive for the whole class, while each test opens
 * and disposes its own request. The tests cover a template's field list, the security-info report,
 * template listings, the fundamentals report in both its row form and its DL form, the text
 * lookups and what an unknown security gets back.
 */
using System;
using System.Linq;
using eqfdmsrv;
using Talrotro.OfficeTools.DataModel.Bas;
using Talrotro.OfficeTools.DataModel.Basv;
using Talrotro.Util;
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    /// <summary>The stand-in started in-process as the HFN proxy, and a registry root of the tests' own (no settings set).</summary>
    public sealed class FundamentalsStandIn : RegistryRoot
    {
        /// <summary>
        /// Field initialisers run before the base constructor, so HfnStandIn starts before
        /// RegistryRoot and is disposed before it, the reverse of their creation.
        /// </summary>
        private readonly HfnStandIn standIn = new HfnStandIn();

        public override void Dispose()
        {
            standIn.Dispose();
            base.Dispose();
        }
    }

    public class FundamentalRequestBasvTests : IClassFixture<FundamentalsStandIn>
    {
        private const string Ibm = "IBM US Equity";
        /// <summary>
        /// Used for the fallback to the parent and for the level checks; "NOPE US Equity" serves as
        /// the unknown security.
        /// </summary>
        private const string ParentOnly = "9990 JT Equity";

        /// <summary>
        /// Both ends go through ExtendedDate, so relative codes such as "-2FY" and plain dates such
        /// as "20200101" are both accepted.
        /// </summary>
        private static ExtendedDateRange Range(string start, string end)
        {
            return new ExtendedDateRange(new ExtendedDate(start), new ExtendedDate(end));
        }

        [Fact]
        public void GetListOfFieldIdListsEachFieldOfTheTemplateOnce()
        {
            using (var request = new FundamentalRequestBasv())
            {
                // Template 1 is the Income Statement, as the template listings below show.
                var fields = request.GetListOfFieldID(Ibm, 1);

                // Header rows (no field id), the High/Low rows and the repeated SALES_REV_TURN row are left out.
                Assert.Equal(new[] { "SALES_REV_TURN", "IS_COGS_TO_FE_AND_PP_AND_G", "GROSS_PROFIT", "IS_OPER_INC", "NET_INCOME", "IS_DILUTED_EPS" },
                    fields.Select(f => f.FieldId));
                // Label carries the row's display text, separate from its field id.
                Assert.Equal("Revenue", fields[0].Label);
            }
        }

        [Fact]
        public void GetListOfFieldIdFallsBackToTheParentWhenNoLevelHasRows()
        {
            using (var request = new FundamentalRequestBasv())
            {
                // ParentOnly yields a shorter field list of the same template, taken from its
                // parent level.
                Assert.Equal(new[] { "SALES_REV_TURN", "IS_OPER_INC", "NET_INCOME" }, request.GetListOfFieldID(ParentOnly, 1).Select(f => f.FieldId));
            }
        }

        [Fact]
        public void GetArdReportPicksAnUnspecifiedConsolidationFromTheSecurityInfo()
        {
            using (var request = new FundamentalRequestBasv())
            {
                // The user's choice Parent in a Decreasing market convention picks the parent, the only level this security has.
                DataResponseType picked = request.GetARDReport(ParentOnly, 1, FilingStatusType.Default, "-4FY", Periodicity.Annual,
                    ParentConsolidatedChoice.Unspecified, CalendarTypeXSD.Company, DisplayOrder.Chronological, "JPY", true);
                // Asking Consolidated of a security that has only the parent level gives no rows
                // at all.
                DataResponseType consolidated = request.GetARDReport(ParentOnly, 1, FilingStatusType.Default, "-4FY", Periodicity.Annual,
                    ParentConsolidatedChoice.Consolidated, CalendarTypeXSD.Company, DisplayOrder.Chronological, "JPY", true);

                // Revenue is at index 1, and a -4FY start gives five values: four years back plus
                // the current one.
                Assert.Equal("Revenue", picked.dataRows[1].label);
                Assert.Equal(new[] { "41250", "39870", "42310", "44980", "46120" }, picked.dataRows[1].values);
                Assert.Null(consolidated.dataRows);
            }
        }

        [Fact]
        public void GetArdReportOfTheSecurityInfoAsksWithItsSettings()
        {
            using (var request = new FundamentalRequestBasv())
            {
                // Template 2 with a -2FY start gives three columns, newest first because of
                // ReverseChronological, and its second row is total assets.
                DataResponseType report = request.GetARDReport(Ibm, 2, FilingStatusType.MostRecent, "-2FY", Periodicity.Annual,
                    ParentConsolidatedChoice.Unspecified, CalendarTypeXSD.Company, DisplayOrder.ReverseChronological, "USD", false);

                Assert.Equal(new[] { "FY 2023", "FY 2022", "FY 2021" }, report.columns);
                Assert.Equal("BS_TOT_ASSET", report.dataRows[1].fieldId);
            }
        }

        [Theory]
        [InlineData(Ibm, TemplatesType.FeaturedTemplates, "1:Income Statement:IS,2:Balance Sheet:BS")]
        [InlineData(Ibm, TemplatesType.SegmentAnalysis, "700001:Product Segments:PSEG,700002:Geographic Segments:GSEG")]
        [InlineData(ParentOnly, TemplatesType.SegmentAnalysis, null)]
        public void GetTemplatesListsTheTemplatesOfTheType(string security, TemplatesType type, string expected)
        {
            using (var request = new FundamentalRequestBasv())
            {
                var templates = request.GetTemplates(security, type);

                // Each template is flattened to id:name:mnemonic so that one string compares the
                // whole list.
                Assert.Equal(expected, templates == null ? null : string.Join(",", templates.Select(t => t.TemplateId + ":" + t.TemplateName + ":" + t.Mnemonic)));
            }
        }

        [Theory]
        [InlineData(1, "-2FY", "+0FY", "SALES_REV_TURN", "FY 2021,FY 2022,FY 2023")]
        [InlineData(1, "20200101", "20221231", "SALES_REV_TURN", "FY 2020,FY 2021,FY 2022")]
        [InlineData(123456901, "-1FY", "+0FY", "PGDL_SOFTWARE", "FY 2022,FY 2023")]
        [InlineData(123456902, "-1FY", "+0FY", "GODL_AMERICAS", "FY 2022,FY 2023")]
        public void GetFundamentalsReportAnswersTheTemplatesRowsForTheRange(int templateId, string start, string end, string firstField, string columns)
        {
            using (var request = new FundamentalRequestBasv())
            {
                // This ten-argument overload puts a DataResponseType in response.Item.
                Response response = request.GetFundamentalsReport(Ibm, templateId, DisplayOrder.Chronological, Periodicity.Annual, "USD",
                    FilingStatusType.MostRecent, CalendarTypeXSD.Company, ParentConsolidatedChoice.Consolidated, Range(start, end), false);

                var report = (DataResponseType)response.Item;
                Assert.Equal(columns, string.Join(",", report.columns));
                // Rows without a field id, such as headers, are skipped before the first field is
                // compared.
                Assert.Equal(firstField, report.dataRows.First(r => r.fieldId != null).fieldId);
            }
        }

        [Theory]
        [InlineData("1", DisplayOrder.Ascending, "-3FY", "FY 2021,FY 2022,FY 2023", "SALES_REV_TURN:57350,60530,61860")]
        [InlineData("1", DisplayOrder.Chronological, "-3FY", "FY 2023,FY 2022,FY 2021", "SALES_REV_TURN:61860,60530,57350")]
        [InlineData("1", DisplayOrder.Chronological, "20220101", "FY 2023,FY 2022", "SALES_REV_TURN:61860,60530")]
        [InlineData("700001", DisplayOrder.Chronological, "-1FY", "FY 2023", "PGDL_SOFTWARE:26308")]
        [InlineData("700002", DisplayOrder.Chronological, "-1FY", "FY 2023", "GODL_AMERICAS:30581")]
        public void GetFundamentalsReportInDlFormOrdersTheColumns(string templateId, DisplayOrder order, string start, string columns, string firstRow)
        {
            using (var request = new FundamentalRequestBasv())
            {
                // With the extra eleventh argument the report comes back as a DlDataResponse, and
                // the template id is passed as a string.
                Response response = request.GetFundamentalsReport(Ibm, templateId, order, Periodicity.Annual, "USD", FilingStatusType.MostRecent,
                    CalendarTypeXSD.Company, ParentConsolidatedChoice.Consolidated, Range(start, "20231231"), false, false);

                var report = (DlDataResponse)response.Item;
                Assert.Equal(columns, string.Join(",", report.columns));
                // Each row holds its field id and its values in column order.
                Assert.Equal(firstRow, report.rows[0].field.id + ":" + string.Join(",", report.rows[0].field.values));
            }
        }

        [Fact]
        public void GetFieldDescriptionAndGetPeriodNotesAnswerTheirTexts()
        {
            using (var request = new FundamentalRequestBasv())
            {
                // Both texts begin with what was asked for: the field's name, or the period.
                var description = (ResponseGenResponse)request.GetFieldDescription(Ibm, "NET_INCOME").Item;
                // Period 4 of 2022 answers under the header "FY 2022 Q4".
                var notes = (ResponseGenResponse)request.GetPeriodNotes(Ibm, 4, 2022).Item;

                Assert.StartsWith("Net income:", description.responseHeader);
                Assert.StartsWith("FY 2022 Q4:", notes.responseHeader);
            }
        }

        [Fact]
        public void GetTemplateListListsEveryTemplate()
        {
            using (var request = new FundamentalRequestBasv())
            {
                MetaDataResponseType list = request.GetTemplateList();

                // All four templates are listed in id order, featured and segment templates
                // together.
                Assert.Equal("1:Income Statement,2:Balance Sheet,700001:Product Segments,700002:Geographic Segments",
                    string.Join(",", list.templates.Select(t => t.templateId + ":" + t.templateName)));
            }
        }

        [Theory]
        [InlineData(Ibm, true)]
        [InlineData(ParentOnly, false)]
        [InlineData("NOPE US Equity", false)]
        public void IsConsolidationLevelApplicableNeedsAConsolidatedCompany(string security, bool applicable)
        {
            using (var request = new FundamentalRequestBasv())
            {
                // An unknown security answers false rather than throwing.
                Assert.Equal(applicable, request.IsConsolidationLevelApplicable(security));
            }
        }

        [Fact]
        public void AnUnknownSecurityHasNoFieldsNoSecurityInfoReportAndNoTemplates()
        {
            using (var request = new FundamentalRequestBasv())
            {
                // Calls returning lists or reports answer empty or null for an unknown security.
                Assert.Empty(request.GetListOfFieldID("NOPE US Equity", 1));
                Assert.Null(request.GetARDReport("NOPE US Equity", 1, FilingStatusType.Default, "-4FY", Periodicity.Annual,
                    ParentConsolidatedChoice.Unspecified, CalendarTypeXSD.Company, DisplayOrder.Chronological, "USD", false));
                Assert.Null(request.GetTemplates("NOPE US Equity", TemplatesType.FeaturedTemplates));
            }
        }

        [Fact]
        public void AnUnknownSecurityAnswersAnError()
        {
            using (var request = new FundamentalRequestBasv())
            {
                // GetFundamentalsReport instead answers an ErrorInfoResponse with a positive code
                // and a message naming the security.
                var error = (ErrorInfoResponse)request.GetFundamentalsReport("NOPE US Equity", 1, DisplayOrder.Chronological, Periodicity.Annual,
                    "USD", FilingStatusType.MostRecent, CalendarTypeXSD.Company, ParentConsolidatedChoice.Consolidated, Range("-4FY", "+0FY"), false).Item;

                Assert.True(error.ErrorCode > 0);
                Assert.Contains("NOPE US Equity", error.ErrorMessage);
            }
        }
    }
}
