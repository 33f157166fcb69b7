/*
 * Tests the Fundamentals layout options model and the small helpers used with it: pricing
 * defaults, periodicity inference, blending-date rewriting, the row-layout factory and selected
 * templates. The model's Permit properties and its decisions on making workbooks and worksheets
 * depend jointly on Layout, SheetsLayoutOption and MultibookOption, so each theory row sets all
 * three before asking.
 */
using Talrotro.OfficeTools.DataModel.Transparency;
using Xunit;
using Book = Talrotro.OfficeTools.DataModel.FundamentalsLayoutOptionsModel.MultiBookOption;
using Layout = Talrotro.OfficeTools.DataModel.FundamentalsLayoutOptionsModel;
using Sheet = Talrotro.OfficeTools.DataModel.FundamentalsLayoutOptionsModel.SheetsOption;
using Kind = Talrotro.OfficeTools.DataModel.FundamentalsLayoutOptionsModel.LayoutType;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class FundamentalsOptionsTests
    {
        [Fact]
        public void ChoosingALayoutPermitsItsOptionsAndReportsRealChangesOnly()
        {
            // A fresh model already permits the multiple-worksheet options, before any layout is
            // chosen.
            var options = new Layout();
            int changes = 0;
            options.LayoutChangeEvent += (s, e) => changes++;
            Assert.True(options.PermitMultipleWorkSheetOptions);

            options.Layout = Kind.OneWorksheet;
            // Repeating a layout is not a change; across these five assignments only two changes
            // are expected.
            options.Layout = Kind.OneWorksheet;
            options.Direction = Layout.ReportDir.Vertical;
            options.SheetsLayoutOption = Sheet.NewWorkbook;
            options.MultibookOption = Book.PerTemplate;

            Assert.True(options.PermitOneWorkSheetOptions);
            Assert.False(options.PermitMultipleWorkSheetOptions);
            Assert.False(options.PermitMultipleWorkbooksOptions);
            Assert.Equal(2, changes);
        }

        [Theory]
        [InlineData(Kind.MultipleWorksheets, Sheet.NewWorkbook, Book.PerSecurity, true, true, true, true)]
        [InlineData(Kind.MultipleWorksheets, Sheet.NewWorkbook, Book.PerSecurity, false, true, false, true)]
        [InlineData(Kind.MultipleWorksheets, Sheet.ExistingBook, Book.PerSecurity, true, true, false, true)]
        [InlineData(Kind.MultipleWorkbooks, Sheet.NewWorkbook, Book.PerTemplate, false, false, true, true)]
        [InlineData(Kind.MultipleWorkbooks, Sheet.NewWorkbook, Book.PerSecurity, false, true, true, true)]
        [InlineData(Kind.MultipleWorkbooks, Sheet.NewWorkbook, Book.PerSecurity, true, false, false, true)]
        [InlineData(Kind.OneWorksheet, Sheet.NewWorkbook, Book.PerSecurity, true, true, false, true)]
        [InlineData(Kind.OneWorksheet, Sheet.NewWorkbook, Book.PerSecurity, true, false, false, false)]
        public void TheLayoutDecidesWhenANewWorkbookOrWorksheetIsMade(Kind layout, Sheet sheets, Book books,
            bool firstSecurity, bool firstTemplate, bool newWorkbook, bool newWorksheet)
        {
            var options = new Layout { Layout = layout, SheetsLayoutOption = sheets, MultibookOption = books };

            Assert.Equal(newWorkbook, options.CreateNewWorkbook(firstSecurity, firstTemplate));
            Assert.Equal(newWorksheet, options.CreateNewWorksheet(firstSecurity, firstTemplate));
        }

        [Fact]
        public void PricingDefaultReadsYesAndNoAndIgnoresAnythingElse()
        {
            // Surrounding spaces and the one-letter form are both accepted.
            var yes = new PricingDefaultValue(" Yes ");
            var no = new PricingDefaultValue("n");

            // An unrecognised string leaves the value as it was, so yes stays true.
            yes.StringValue = "maybe";
            // Setting BooleanValue rewrites StringValue as Y or N.
            no.BooleanValue = true;

            Assert.True(yes.BooleanValue);
            Assert.Equal("Y", yes.ToString());
            Assert.Equal("Y", no.StringValue);
            Assert.Equal("N", new PricingDefaultValue(false).ToString());
        }

        [Theory]
        [InlineData("-4FY", null, "FY", null)]
        [InlineData("20200101", null, null, null)]
        [InlineData("FY2019A", null, "FY", "FY")]
        [InlineData("2FQ2020", null, "FQ", "FQ")]
        [InlineData("-2CQA", null, "CQ", "CQ")]
        [InlineData("-1FQ05", null, "FQ", null)]
        [InlineData("-4FY", "Q", "Q", "Q")]
        public void PeriodicityIsInferredFromTheStartDateUnlessGiven(string start, string periodicity, string inferred, string inferredNewStyle)
        {
            var check = new PeriodicityDefaultCheck(start, periodicity);

            Assert.Equal(inferred, check.InferredPeriodicity);
            Assert.Equal(inferredNewStyle, check.InferredPeriodicityFromNewStyleDates);
        }

        [Theory]
        [InlineData("1FQ 2009A", "FQ1 2009", "A")]
        [InlineData("  2CS 2010", "CS2 2010", "")]
        [InlineData("F05E", "FY05", "E")]
        public void BlendingDatesLoseTheirTailAndAreWrittenTheWayHistoricalRequestsTakeThem(string date, string adapted, string tail)
        {
            string trimmed;
            FundamentalParametersAdapter.TrimBlendingTail(date, out trimmed);

            Assert.Equal(tail, trimmed);
            Assert.Equal(adapted, FundamentalParametersAdapter.AdaptBDHBlendingDateFormat(date));
        }

        [Theory]
        [InlineData(null, 6)]
        [InlineData(" Currency ", 1)]
        [InlineData("Security", 6)]
        public void TheMarkerCellChoosesTheRowLayout(string marker, int currencyRow)
        {
            // The marker is trimmed, so " Currency " picks the layout with currency at row 1; null
            // and "Security" share the layout with currency at row 6, and all three end at row 11.
            IFundamentalsRow rows = FundamentalsRowFactory.GetFundamentalsRow(marker);

            Assert.Equal(currencyRow, rows.CURRENCY);
            Assert.Equal(11, rows.ROW_END);
        }

        [Fact]
        public void ASelectedTemplateIsTheTemplateAtOneDataType()
        {
            var template = new FundamentalsTemplate { Name = "Income Statement", Id = 3 };

            var selected = new SelectedFundamentalsTemplate(template, FATemplateLevelEnum.StandardLabels);

            Assert.Equal("Income Statement", selected.ToString());
            // Equality needs the same template and the same level; ToString gives only the
            // template's name.
            Assert.True(selected.Equals(new SelectedFundamentalsTemplate(template, FATemplateLevelEnum.StandardLabels)));
            Assert.False(selected.Equals(new SelectedFundamentalsTemplate(template, FATemplateLevelEnum.AsReportedData)));
        }
    }
}
