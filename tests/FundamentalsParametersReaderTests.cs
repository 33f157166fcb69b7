/*
 * Checks FundamentalsParametersReader against a worksheet kept in a dictionary: tests write label
 * and value cells, build the reader the way the add-in does, and assert the parsed security,
 * dates, periodicity, levels, status flags, offset and template id. Most theories write one value
 * into the old layout at B2 and leave every other parameter empty, so the reader's defaults fill
 * the rest. A second sheet named after the report with "_m" appended supplies the fundamentals
 * offset and the template id.
 */
using System;
using System.Collections.Generic;
using Talrotro.Util;
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class FundamentalsParametersReaderTests
    {
        /// <summary>The add-in's worksheet, in memory: cells by "Sheet!A1".</summary>
        private class InMemoryReportReader : IReportReader
        {
            /// <summary>
            /// Keys look like "Report!C7"; a cell never set reads as the empty string, which the
            /// region search treats as blank.
            /// </summary>
            private readonly Dictionary<string, string> cells = new Dictionary<string, string>();

            public void Set(string sheet, string cell, string text)
            {
                cells[sheet + "!" + cell] = text;
            }

            public string ReadReport(ExcelAddress address)
            {
                string text;
                // Column and Row build the same key as Set, so only the first cell of a range is
                // read.
                return cells.TryGetValue(address.Sheet + "!" + address.Column + address.Row, out text) ? text : string.Empty;
            }

            /// <summary>
            /// Grows the range a ring at a time: each pass tests the row above, the row below and
            /// the columns to either side, corners included, and passes repeat until one adds
            /// nothing.
            /// </summary>
            public ExcelAddress GetCurrentRegion(ExcelAddress address)
            {
                int c1 = address.ColumnNum, r1 = address.RowNum, c2 = address.Column2Num, r2 = address.Row2Num;
                for (bool grew = true; grew; )
                {
                    grew = false;
                    // The bands reach one cell past the range on both sides, so a diagonal
                    // neighbour counts; from B2 with only C3 filled, the row below grows it to
                    // B2:B3 and the right column then to B2:C3 in the same pass.
                    if (r1 > 0 && Filled(address, c1 - 1, r1 - 1, c2 + 1, r1 - 1)) { r1--; grew = true; }
                    if (Filled(address, c1 - 1, r2 + 1, c2 + 1, r2 + 1)) { r2++; grew = true; }
                    if (c1 > 0 && Filled(address, c1 - 1, r1 - 1, c1 - 1, r2 + 1)) { c1--; grew = true; }
                    if (Filled(address, c2 + 1, r1 - 1, c2 + 1, r2 + 1)) { c2++; grew = true; }
                }
                ExcelAddress from = Cell(address, c1, r1), to = Cell(address, c2, r2);
                return new ExcelAddress(address.Book, address.Sheet, from.Column, from.Row, to.Column, to.Row);
            }

            private bool Filled(ExcelAddress on, int col1, int row1, int col2, int row2)
            {
                // Math.Max keeps the band from reaching below index 0.
                for (int row = Math.Max(row1, 0); row <= row2; row++)
                    for (int col = Math.Max(col1, 0); col <= col2; col++)
                        if (ReadReport(Cell(on, col, row)) != string.Empty)
                            return true;
                return false;
            }

            private static ExcelAddress Cell(ExcelAddress on, int col, int row)
            {
                // Offsets count from A1, so (0, 0) is A1 and (2, 4) is C5.
                return new ExcelAddress(on.Book, on.Sheet, "A", "1", "A", "1").OffsetBy(col, row);
            }
        }

        /// <summary>
        /// The report's top-left cell; old-layout values sit one column right, in C.
        /// </summary>
        private static readonly ExcelAddress TopLeft = new ExcelAddress("Book1", "Report", "B", "2", "B", "2");
        /// <summary>
        /// Used only for its row offsets, so the theories can name the row of each parameter.
        /// </summary>
        private static readonly IFundamentalsRow Old = new OldFundamentalsLayoutROW();
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts on an empty sheet.
        /// </summary>
        private readonly InMemoryReportReader sheet = new InMemoryReportReader();

        /// <summary>As the add-in does: the layout from the label under the security, then the reader.</summary>
        private FundamentalsParametersReader Read(ExcelAddress topLeft)
        {
            // The label one row below the top-left picks the row layout: "Currency" gives the new
            // one, while the other labels used here, and an empty cell, give the layout with
            // currency at row 6.
            IFundamentalsRow rows = FundamentalsRowFactory.GetFundamentalsRow(sheet.ReadReport(topLeft.OffsetBy(0, 1)));
            return new FundamentalsParametersReader(topLeft, sheet, rows);
        }

        /// <summary>A value in the old layout of the report at B2: column C, the row's offset below row 2.</summary>
        private void Value(int row, string text)
        {
            // The row is an offset, so a parameter at offset 6 lands in C8.
            sheet.Set("Report", "C" + (2 + row), text);
        }

        /// <summary>
        /// The first of this month one year back, the start expected when the sheet's dates cannot
        /// be used.
        /// </summary>
        private static DateTime LastYear
        {
            get { return new DateTime(DateTime.Today.Year - 1, DateTime.Today.Month, 1); }
        }

        [Fact]
        public void ReadsBackAReportInTheNewLayout()
        {
            // Labels go down column B from row 2, with each value beside its label in column C.
            string[] labels = { "Security", "Currency", "Name", "Start Date", "End Date", "Periodicity", "Display", "Data Type", "Reported Status", "Consolidation Level", "Scaling Factor" };
            string[] values = { "IBM US Equity", "USD", "International Business Machines", "2019-03-15", "2020-06-10", "Cumulative Quarterly Fiscal", "Reverse Chronological", "Standard Labels", "Preliminary", "Parent", "1000" };
            for (int i = 0; i < labels.Length; i++)
            {
                sheet.Set("Report", "B" + (2 + i), labels[i]);
                sheet.Set("Report", "C" + (2 + i), values[i]);
            }
            // D2, two columns right of the top-left, holds the status; "Up to date" asks for no
            // refresh.
            sheet.Set("Report", "D2", "Up to date");
            // The companion sheet's B13 gives the fundamentals offset, and B14's "42|Income
            // Statement|IS" gives template id 42.
            sheet.Set("Report_m", "B13", "14");
            sheet.Set("Report_m", "B14", "42|Income Statement|IS");

            FundamentalsParametersReader report = Read(TopLeft);

            Assert.Equal(new Security("IBM US Equity"), report.SecurityTyped);
            Assert.Equal("International Business Machines", report.SecurityName);
            Assert.Equal("USD", report.Currency);
            Assert.Equal(FAPeriodicityEnum.CumulativeQuarterly, report.Periodicity);
            // "Cumulative Quarterly Fiscal" splits into the periodicity and a Fiscal calendar.
            Assert.Equal(FACalendarTypeEnum.Fiscal, report.CalendarType);
            Assert.Equal(FADisplayOrderEnum.ReverseChronological, report.DisplayOrder);
            Assert.Equal(FATemplateLevelEnum.StandardLabels, report.TemplateLevel);
            Assert.Equal(FAFilingStatusEnum.Preliminary, report.FilingStatus);
            Assert.Equal(FAConsolidationLevelEnum.Parent, report.ConsolidateLevel);
            // Dates widen to whole months: 15 March 2019 starts on the 1st, and 10 June 2020 ends
            // on the 30th.
            Assert.Equal(new DateTime(2019, 3, 1), report.StartDate);
            Assert.Equal(new DateTime(2020, 6, 30), report.EndDate);
            // DateRange prints its ends as yyyyMMdd.
            Assert.Equal("20190301", report.DateRange.StartDate.ToString());
            Assert.Equal("20200630", report.DateRange.EndDate.ToString());
            Assert.Equal(1000, report.ScalingFactor.Value);
            Assert.False(report.IsRefreshRequired);
            Assert.False(report.IsErrorReport);
            Assert.Equal(14, report.FundamentalsOffset);
            Assert.Equal(42, report.TemplateId);
        }

        [Fact]
        public void ReadsBackAReportInTheOldLayoutPastColumnZ()
        {
            // From Y5 the value column is Z and the status column AA, so the reader must carry
            // column letters past Z.
            ExcelAddress topLeft = new ExcelAddress("Book1", "Report", "Y", "5", "Y", "5");
            // "Name" is not the new layout's marker, so the old rows apply: name at Z6, start Z7,
            // periodicity Z9, currency Z11.
            sheet.Set("Report", "Y6", "Name");
            sheet.Set("Report", "Z6", "Vodafone Group PLC");
            sheet.Set("Report", "Z7", "2018-01-20");
            sheet.Set("Report", "Z9", "Semi-Annually");
            sheet.Set("Report", "Z11", "GBP");
            sheet.Set("Report", "AA5", "Parameters modified, please refresh worksheet.");
            // The label 11 rows below the top-left, spaces included, marks an error report.
            sheet.Set("Report", "Y16", "  Error Information: ");

            FundamentalsParametersReader report = Read(topLeft);

            Assert.Equal("Vodafone Group PLC", report.SecurityName);
            // 20 January 2018 widens back to 1 January.
            Assert.Equal(new DateTime(2018, 1, 1), report.StartDate);
            Assert.Equal(FAPeriodicityEnum.SemiAnnually, report.Periodicity);
            Assert.Equal("GBP", report.Currency);
            Assert.True(report.IsRefreshRequired);
            Assert.True(report.IsErrorReport);
            Assert.Equal(11, report.FundamentalsOffset);
            // With nothing on Report_m the reader answers an offset of 11 and a template id of -1.
            Assert.Equal(-1, report.TemplateId);
        }

        [Theory]
        [InlineData("Daily", FAPeriodicityEnum.Daily, FACalendarTypeEnum.Calendar)]
        [InlineData("Weekly Actual", FAPeriodicityEnum.Weekly, FACalendarTypeEnum.Calendar)]
        [InlineData("Monthly Fiscal", FAPeriodicityEnum.Monthly, FACalendarTypeEnum.Fiscal)]
        [InlineData("Quarterly Calendar", FAPeriodicityEnum.Quarterly, FACalendarTypeEnum.Calendar)]
        [InlineData("Annually", FAPeriodicityEnum.Annually, FACalendarTypeEnum.Calendar)]
        [InlineData("", FAPeriodicityEnum.Quarterly, FACalendarTypeEnum.Calendar)]
        public void PeriodicityAndCalendarComeFromTheirWords(string words, FAPeriodicityEnum periodicity, FACalendarTypeEnum calendar)
        {
            Value(Old.PERIODICITY, words);
            FundamentalsParametersReader report = Read(TopLeft);
            Assert.Equal(periodicity, report.Periodicity);
            Assert.Equal(calendar, report.CalendarType);
        }

        [Theory]
        [InlineData("Comparative Periods", FADisplayOrderEnum.ComparativePeriods)]
        [InlineData("Chronological", FADisplayOrderEnum.Chronological)]
        [InlineData("", FADisplayOrderEnum.Chronological)]
        public void DisplayOrderComesFromItsWords(string words, FADisplayOrderEnum order)
        {
            Value(Old.DISPLAY, words);
            Assert.Equal(order, Read(TopLeft).DisplayOrder);
        }

        [Fact]
        public void UnreadableLevelsAndScalingFallBackToTheDefaults()
        {
            // A data type, status and scale the reader cannot use each fall back to a default, and
            // the consolidation level, never written, reads as Default.
            Value(Old.DATA_TYPE, "Segments");
            Value(Old.REPORTED_STATUS, "n/a");
            Value(Old.SCALING_FACTOR, "-5");
            FundamentalsParametersReader report = Read(TopLeft);
            Assert.Equal(FATemplateLevelEnum.TalrotroFundamentals, report.TemplateLevel);
            Assert.Equal(FAFilingStatusEnum.MostRecent, report.FilingStatus);
            Assert.Equal(FAConsolidationLevelEnum.Default, report.ConsolidateLevel);
            Assert.Equal(ScalingFactor.DefaultValue, report.ScalingFactor.Value);
        }

        [Theory]
        [InlineData("2020-05-01", "2019-01-31")]
        [InlineData("", "")]
        public void AStartAfterTheEndOrNoDatesFallBackToTheLastYear(string start, string end)
        {
            Value(Old.START_DATE, start);
            Value(Old.END_DATE, end);
            FundamentalsParametersReader report = Read(TopLeft);
            Assert.Equal(LastYear, report.StartDate);
            Assert.Equal(DateTime.Today, report.EndDate);
            Assert.Equal(LastYear, report.DateRange.StartDate.Date);
            Assert.Equal(DateTime.Today, report.DateRange.EndDate.Date);
        }

        [Fact]
        public void AnEndInTheCurrentMonthIsToday()
        {
            DateTime today = DateTime.Today;
            // Writes a day of this month other than today, the 1st or else the 2nd, and expects
            // the end to land on today instead of a month end.
            Value(Old.END_DATE, new DateTime(today.Year, today.Month, today.Day == 1 ? 2 : 1).ToString("yyyy-MM-dd"));
            Assert.Equal(today, Read(TopLeft).EndDate.Date);
        }

        [Theory]
        [InlineData("ED-0AW", "ED-1CQ")]
        [InlineData("ed-4fd", "ED-4FQ")]
        [InlineData("ED-8FM", "ED-8FQ")]
        [InlineData("ED-10CQ", "ED-10CQ")]
        public void ARelativeStartIsReadWithTheCodesSubstitutions(string start, string expected)
        {
            Value(Old.START_DATE, start);
            Value(Old.END_DATE, "2020-06-10");
            ExtendedDateRange range = Read(TopLeft).DateRange;
            Assert.True(range.StartDate.IsRelative);
            Assert.Equal(expected, range.StartDate.ToString());
            Assert.Equal(new DateTime(2020, 6, 30), range.EndDate.Date);
        }

        [Fact]
        public void TemplateIdIsTheFirstIdCellBelowTheFirstRowOfTheMarkerBlock()
        {
            // B13's 14 heads the block and C13 sits in its first row; "note" and the two-part
            // "2|x" are passed over, so the first full id|name|mnemonic cell, C15, gives 9.
            sheet.Set("Report_m", "B13", "14");
            sheet.Set("Report_m", "C13", "1|x|y");
            sheet.Set("Report_m", "B14", "note");
            sheet.Set("Report_m", "C14", "2|x");
            sheet.Set("Report_m", "C15", "9|Balance Sheet|BS");
            Assert.Equal(9, Read(TopLeft).TemplateId);
        }
    }
}
