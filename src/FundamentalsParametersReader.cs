/*
 * Reads the parameters of one fundamentals report block out of a workbook, given the block's
 * top-left cell, a report reader and a row map. Each property reads cell text through
 * IReportReader at topLeft offset by COL_OFFSET columns and by a row taken from the
 * IFundamentalsRow given to the constructor. It then converts that text, falling back to a default
 * when the text does not parse. Nothing is cached, so every property read goes back to the sheet.
 * TemplateId and FundamentalsOffset read a companion sheet, whose name is the current sheet name
 * followed by TRANSPARENCY_MARKER.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

using Talrotro.Util;
using Talrotro.Util.Api.DataTypes; 

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// Read-Only properties of the fundamentals for excel option.
    /// </summary>
    public class FundamentalsParametersReader : IFundamentalsParametersReader
    {
        #region IFundamentalsParametersReader Members

        /// <summary>
        /// Builds a new Security from the raw text of the security row on every read.
        /// </summary>
        public Security SecurityTyped
        {
            get { return new Security(this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.SECURITY_TYPED))); }
        }

        public string SecurityName
        {
            get { return this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.SECURITY_NAME)); }
        }

        /// <summary>
        /// Yields one of two ranges: a relative range when the start text matches REGEX, or
        /// otherwise a range of concrete dates. Each end falls back to a default when its cell does
        /// not parse.
        /// </summary>
        public ExtendedDateRange DateRange
        {
            get
            {
                DateTime startDate = DateTime.Today;
                DateTime endDate;

                string sStartDate = this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.START_DATE));
                string sEndDate = this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.END_DATE));

                // Relative start text such as ED-0AM, in any case, takes this branch; the end date
                // is still resolved to a concrete date.
                Match match = REGEX.Match(sStartDate);
                if (match.Success)
                {
                    // A parsed end date goes through SetEndDateValue; empty or unparseable text
                    // gives today at midnight.
                    if (DateTime.TryParse(sEndDate, out endDate))
                        endDate = this.SetEndDateValue(endDate);
                    else
                        endDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);

                    // A count of exactly 0 becomes 1. Every replacement here swaps one character
                    // for one, so the Index of each later group, taken from the original match,
                    // still points at the right character. Traced: ED-0AM becomes ED-1AM, then
                    // ED-1cM, then ED-1cq.
                    if (match.Groups["periods"].Value == "0")
                        sStartDate = ReplaceGroup(sStartDate, match.Groups["periods"], "1");

                    // Calendar letter a, matched in any case, is rewritten to c; c and f pass
                    // through unchanged.
                    if (match.Groups["calendar"].Value.ToLower() == "a")
                        sStartDate = ReplaceGroup(sStartDate, match.Groups["calendar"], "c");

                    // Periodic letters d, m and w all become q; y, q and s are kept as they are.
                    switch (match.Groups["periodic"].Value.ToLower())
                    {
                        case "d":
                            sStartDate = ReplaceGroup(sStartDate, match.Groups["periodic"], "q");
                            break;

                        case "m":
                            sStartDate = ReplaceGroup(sStartDate, match.Groups["periodic"], "q");
                            break;

                        case "w":
                            sStartDate = ReplaceGroup(sStartDate, match.Groups["periodic"], "q");
                            break;

                        default:
                            break;
                    }

                    // The start stays relative text handed to ExtendedDate, so this branch makes
                    // no start-after-end check.
                    return new ExtendedDateRange(new ExtendedDate(sStartDate), new ExtendedDate(endDate));
                }
                else
                {
                    // Absolute start: a parsed date is snapped to the first of its month.
                    // Unparseable text falls back to the first of the current month one year back.
                    if (!DateTime.TryParse(sStartDate, out startDate))
                        startDate = new DateTime(DateTime.Today.Year - 1, DateTime.Today.Month, 1);
                    else
                        startDate = new DateTime(startDate.Year, startDate.Month, 1);

                    if (DateTime.TryParse(sEndDate, out endDate))
                        endDate = this.SetEndDateValue(endDate);
                    else
                        endDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);

                    // If the resolved start lies after the end, both parsed values are discarded
                    // and replaced by the default window, which runs from the first of this month
                    // a year back through today.
                    if (startDate > endDate)
                    {
                        startDate = new DateTime(DateTime.Today.Year - 1, DateTime.Today.Month, 1);
                        endDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);
                    }

                    return new ExtendedDateRange(new ExtendedDate(startDate), new ExtendedDate(endDate));
                }
            }
        }

        /// <summary>
        /// Matching is by substring on lowercased text, so longer phrases are tested before the
        /// shorter ones they contain: cumulative quarterly before quarterly, and semi-annually
        /// before annually. Text naming none of them gives Quarterly.
        /// </summary>
        public FAPeriodicityEnum Periodicity
        {
            get
            {
                string s = this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.PERIODICITY)).ToLower();

                if (s.Contains("daily"))
                    return FAPeriodicityEnum.Daily;
                else if (s.Contains("weekly"))
                    return FAPeriodicityEnum.Weekly;
                else if (s.Contains("monthly"))
                    return FAPeriodicityEnum.Monthly;
                else if (s.Contains("cumulative quarterly"))
                    return FAPeriodicityEnum.CumulativeQuarterly;
                else if (s.Contains("quarterly"))
                    return FAPeriodicityEnum.Quarterly;
                else if (s.Contains("semi-annually"))
                    return FAPeriodicityEnum.SemiAnnually;
                else if (s.Contains("annually"))
                    return FAPeriodicityEnum.Annually;
                else
                    return FAPeriodicityEnum.Quarterly;
            }
        }

        /// <summary>
        /// Reads the same cell as Periodicity. Only text containing fiscal but not calendar gives
        /// Fiscal; anything else, actual included, gives Calendar.
        /// </summary>
        public FACalendarTypeEnum CalendarType
        {
            get
            {
                string s = this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.PERIODICITY)).ToLower();
                if (s.Contains("calendar"))
                    return FACalendarTypeEnum.Calendar;
                else if (s.Contains("fiscal"))
                    return FACalendarTypeEnum.Fiscal;
                else if (s.Contains("actual"))
                    return FACalendarTypeEnum.Calendar;
                else return FACalendarTypeEnum.Calendar;
            }
        }

        /// <summary>
        /// Reverse is tested first because reverse chronological also contains chronological.
        /// Comparative comes next, and any other text gives Chronological.
        /// </summary>
        public FADisplayOrderEnum DisplayOrder
        {
            get
            {
                string s = this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.DISPLAY)).ToLower();

                if (s.Contains("reverse"))
                    return FADisplayOrderEnum.ReverseChronological;
                if (s.Contains("comparative"))
                    return FADisplayOrderEnum.ComparativePeriods;
                if (s.Contains("chronological"))
                    return FADisplayOrderEnum.Chronological;
                else
                    return FADisplayOrderEnum.Chronological;
            }
        }

        public string Currency
        {
            get { return this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.CURRENCY)); }
        }

        /// <summary>
        /// Searches the companion sheet for the template id. The first cell whose text splits on
        /// the pipe character into exactly three parts supplies the id as its first part.
        /// </summary>
        public int TemplateId
        {
            get
            {
                // Anchor at A1 of the companion sheet; cells are later addressed by offsetting
                // from it with the loop's column and row numbers.
                ExcelAddress tempAddress = new ExcelAddress(this.topLeft.Book, this.topLeft.Sheet + TRANSPARENCY_MARKER, "A", "1", "A", "1");

                ExcelAddress currentTemplateAddress = new ExcelAddress(topLeft.Book, topLeft.Sheet + TRANSPARENCY_MARKER, topLeft.Column, topLeft.Row, topLeft.Column2, topLeft.Row2);

                // Moves one row past ROW_END, below the parameter rows, and then takes the
                // contiguous region around that cell.
                currentTemplateAddress = currentTemplateAddress.OffsetBy(0, ROW.ROW_END +1);

                ExcelAddress area = reportReader.GetCurrentRegion(currentTemplateAddress);

                string[] rs;
                // Scans row by row, from the row after the region's first row through its last
                // row, and within each row every column from first to last inclusive.
                for (int row = area.RowNum + 1; row < area.Row2Num + 1; row++) 
                    for (int col = area.ColumnNum; col < area.Column2Num + 1; col++)
                    {
                        // Int32.Parse throws if the first of the three parts is not an integer.
                        // When no cell splits into three parts, the result is -1.
                        rs = reportReader.ReadReport(tempAddress.OffsetBy(col, row)).Split('|');
                        if (rs.Length == 3)
                            return Int32.Parse(rs[0]);
                    }
                return -1;
            }
        }

        public FATemplateLevelEnum TemplateLevel
        {
            get
            {
                try
                {
                    string s = this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.DATA_TYPE));
                 
                    // Spaces are removed before Enum.Parse, so text like Most Recent can match a
                    // member named MostRecent. Parsing is case-sensitive, and any exception,
                    // including one from reading the cell, yields the default member; FilingStatus
                    // and ConsolidateLevel work the same way.
                    return (FATemplateLevelEnum)Enum.Parse(typeof(FATemplateLevelEnum), s.Replace(" ", ""));
                }
                catch
                {
                    return FATemplateLevelEnum.TalrotroFundamentals;
                }
            }
        }

        public FAFilingStatusEnum FilingStatus
        {
            get
            {
                try
                {
                    string s = this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.REPORTED_STATUS));

                    return (FAFilingStatusEnum)Enum.Parse(typeof(FAFilingStatusEnum), s.Replace(" ", ""));
                }
                catch
                {
                    return FAFilingStatusEnum.MostRecent;
                }
            }
        }

        public FAConsolidationLevelEnum ConsolidateLevel
        {
            get
            {
                try
                {
                    string s = this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.CONSOLIDATION_LEVEL));

                    return (FAConsolidationLevelEnum)Enum.Parse(typeof(FAConsolidationLevelEnum), s.Replace(" ", ""));
                }
                catch
                {
                    return FAConsolidationLevelEnum.Default;
                }
            }
        }

        public bool IsRefreshRequired
        {
            get
            {
                // Reads the cell two columns right of topLeft on its row and compares the whole
                // lowercased text with the fixed message; extra spaces or different wording give
                // false.
                return this.reportReader.ReadReport(this.topLeft.OffsetBy(2, 0)).ToLower() == "parameters modified, please refresh worksheet.";
            }
        }

        public bool IsErrorReport
        {
            get
            {
                // Reads the cell 11 rows below topLeft in its column, a fixed offset that does not
                // use the row map.
                return this.reportReader.ReadReport(this.topLeft.OffsetBy(0, 11)).Trim().ToLower().Trim() == "error information:";
            }
        }

        public int FundamentalsOffset
        {
            get
            {
                ExcelAddress transparentRange = new ExcelAddress(this.topLeft.Book, this.topLeft.Sheet + TRANSPARENCY_MARKER, this.topLeft.Column, this.topLeft.Row, this.topLeft.Column2, this.topLeft.Row2);
                int result;

                // The companion sheet holds the offset in the ROW_END row of the block; text that
                // is not an integer gives DEFAULT_REPORT_OFFSET.
                if (int.TryParse(this.reportReader.ReadReport(transparentRange.OffsetBy(0, ROW.ROW_END)), out result))
                    return result;

                return DEFAULT_REPORT_OFFSET; 
            }
        }

        /// <summary>
        /// Repeats the concrete-date resolution of DateRange and returns only the start. A relative
        /// start text fails TryParse here, so it falls back to the first of the month a year back.
        /// The end cell is read as well, so the start-after-end reset applies here as it does in
        /// DateRange.
        /// </summary>
        public DateTime StartDate      
        {
            get 
            { 
                String sLastDate = this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.END_DATE));
                DateTime startDate;

                if (!DateTime.TryParse(this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.START_DATE)), out startDate))
                    startDate = new DateTime(DateTime.Today.Year - 1, DateTime.Today.Month, 1);
                else
                    startDate = new DateTime(startDate.Year, startDate.Month, 1);

                DateTime endDate;
                if (DateTime.TryParse(sLastDate, out endDate))
                    endDate = this.SetEndDateValue(endDate);
                else
                    endDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);

                if (startDate > endDate)
                {
                    startDate = new DateTime(DateTime.Today.Year - 1, DateTime.Today.Month, 1);
                    endDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);
                }

                return startDate;
            }
        }

        /// <summary>
        /// Mirrors StartDate but returns the end. Both ends are resolved so that a start lying
        /// after the end resets the end to today.
        /// </summary>
        public DateTime EndDate
        {
            get 
            {
                String sLastDate = this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.END_DATE));
                DateTime startDate;

                if (!DateTime.TryParse(this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.START_DATE)), out startDate))
                    startDate = new DateTime(DateTime.Today.Year - 1, DateTime.Today.Month, 1);
                else
                    startDate = new DateTime(startDate.Year, startDate.Month, 1);

                DateTime endDate;
                if (DateTime.TryParse(sLastDate, out endDate))
                    endDate = this.SetEndDateValue(endDate);
                else
                    endDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);

                if (startDate > endDate)
                {
                    startDate = new DateTime(DateTime.Today.Year - 1, DateTime.Today.Month, 1);
                    endDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);
                }

                return endDate;
            }
        }

        public ScalingFactor ScalingFactor
        {
            get
            {
                double result;
                // Trimmed cell text goes to ScalingFactor.TryParseStringValue; if parsing fails,
                // ScalingFactor.DefaultValue is used.
                if (ScalingFactor.TryParseStringValue(this.reportReader.ReadReport(this.topLeft.OffsetBy(COL_OFFSET, ROW.SCALING_FACTOR)).Trim(), false, out result))
                    return new ScalingFactor(result);

                return new ScalingFactor(ScalingFactor.DefaultValue); 
            }
        }

        #endregion

        // If we have a month that is not today
        //      set the value to the end of month
        // else if we have same month and day is not today set to today
        // else keep the same
        private DateTime SetEndDateValue(DateTime value)
        {
            // An end date in another month or year moves to that month's last day and keeps its
            // time of day: a 10th in a 30-day month gains 20 days and lands on the 30th. In the
            // current month, any day other than today, earlier or later, becomes DateTime.Now,
            // time of day included. Today itself is kept as parsed.
            if ((value.Month != DateTime.Now.Month) || (value.Year != DateTime.Now.Year))
                value = value.AddDays(DateTime.DaysInMonth(value.Year, value.Month) - value.Day);
            else if (value.Day != DateTime.Now.Day)
                value = DateTime.Now;

            return value;
        }

        // replace the text of the matched group only, whatever its case
        private static string ReplaceGroup(string value, Group group, string replacement)
        {
            // Removes the group's characters at its Index and inserts the replacement there,
            // leaving the rest of the text intact in its own case. Index is relative to the string
            // that was matched.
            return value.Remove(group.Index, group.Length).Insert(group.Index, replacement);
        }

        /// <summary>
        /// Top-left cell of the parameter block. Every read is an offset from it, either on its own
        /// book and sheet or on the companion sheet at the same coordinates.
        /// </summary>
        private readonly ExcelAddress topLeft;
        private readonly IReportReader reportReader;
        /// <summary>
        /// Row offsets for the block's layout; the map supplied decides which row each property
        /// reads.
        /// </summary>
        private IFundamentalsRow ROW;

        public FundamentalsParametersReader(ExcelAddress topLeft, IReportReader reportReader, IFundamentalsRow ROW)
        {
            this.topLeft = topLeft;
            this.reportReader = reportReader;
            this.ROW = ROW;
        }

        /// <summary>
        /// Values sit one column to the right of topLeft.
        /// </summary>
        private static readonly int COL_OFFSET = 1;
        private static readonly int DEFAULT_REPORT_OFFSET = 11;
        /// <summary>
        /// Suffix added to the sheet name to address the companion sheet read by TemplateId and
        /// FundamentalsOffset.
        /// </summary>
        private static readonly String TRANSPARENCY_MARKER = "_m";
        /// <summary>
        /// Must match the whole text: ed-, one or more digits, one of a, c or f, then one of y, q,
        /// d, m, s or w, in any case. DateRange rewrites the three named groups.
        /// </summary>
        private static readonly Regex REGEX = new Regex("^ed-(?<periods>\\d+)(?<calendar>[acf])(?<periodic>[yqdmsw])$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
   }
}
