// Stand-in for the terminal API's ExtendedDate: an absolute date (yyyyMMdd) or a relative one such as "ED-10CQ" or "-4FY".
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Talrotro.Util.Api.DataTypes
{
    public enum OffsetDirection
    {
        Plus,
        Minus
    }

    public enum PeriodUnit
    {
        Day,
        Week,
        Month,
        Quarter,
        SemiAnnual,
        Year
    }

    public class Offset
    {
        public Offset(OffsetDirection direction, int count, PeriodUnit periodUnit)
        {
            Direction = direction;
            Count = count;
            PeriodUnit = periodUnit;
        }

        public OffsetDirection Direction { get; private set; }

        public int Count { get; private set; }

        public PeriodUnit PeriodUnit { get; private set; }
    }

    public class ExtendedDate
    {
        private static readonly Regex Relative = new Regex("^(ED)?(?<dir>[-+])(?<count>\\d+)[ACF]?(?<unit>[YQDMSW])$", RegexOptions.IgnoreCase);
        private const string Units = "DWMQSY";
        private readonly string text;

        public ExtendedDate(string date)
        {
            Match match = Relative.Match(date.Trim());
            if (match.Success)
            {
                Offset = new Offset(match.Groups["dir"].Value == "-" ? OffsetDirection.Minus : OffsetDirection.Plus,
                    int.Parse(match.Groups["count"].Value, CultureInfo.InvariantCulture),
                    (PeriodUnit)Units.IndexOf(char.ToUpperInvariant(match.Groups["unit"].Value[0])));
                text = date.Trim().ToUpperInvariant();
            }
            else
            {
                DateTime parsed;
                if (!DateTime.TryParseExact(date.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
                    parsed = DateTime.Parse(date, CultureInfo.InvariantCulture);
                Date = parsed.Date;
            }
        }

        public ExtendedDate(DateTime date)
        {
            Date = date.Date;
        }

        public bool IsRelative
        {
            get { return Offset != null; }
        }

        public Offset Offset { get; private set; }

        public DateTime Date { get; private set; }

        public override string ToString()
        {
            return IsRelative ? text : Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }

    public class ExtendedDateRange
    {
        public ExtendedDateRange(ExtendedDate startDate, ExtendedDate endDate)
        {
            StartDate = startDate;
            EndDate = endDate;
        }

        public ExtendedDate StartDate { get; private set; }

        public ExtendedDate EndDate { get; private set; }
    }
}
