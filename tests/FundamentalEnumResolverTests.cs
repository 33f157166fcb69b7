/*
 * Checks each FundamentalEnumResolver mapping by resolving every member of an FA enum and
 * comparing the results, position by position, with the eqfdmsrv values expected. Adding, removing
 * or renumbering a member of an FA enum therefore shifts the expected arrays.
 */
using System;
using System.Linq;
using eqfdmsrv;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    /// <summary>Each FA value, in its enum's order, and the fundamentals service's value it resolves to.</summary>
    public class FundamentalEnumResolverTests
    {
        /// <summary>
        /// Enum.GetValues returns the members sorted by their underlying values, so each expected
        /// array follows that order.
        /// </summary>
        private static object[] ResolveEach<T>(Func<T, object> resolve)
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Select(resolve).ToArray();
        }

        [Fact]
        public void EachDisplayOrderResolvesToTheServiceOrder()
        {
            // Three display orders fall on two service values; the first and the third both become
            // Chronological.
            Assert.Equal(new object[] { DisplayOrder.Chronological, DisplayOrder.ReverseChronological, DisplayOrder.Chronological },
                ResolveEach<FADisplayOrderEnum>(FundamentalEnumResolver.ResolveDisplayOrderEnum));
        }

        [Fact]
        public void EachPeriodicityResolvesToTheServicePeriodicity()
        {
            // The seven periodicities map one to one onto service values.
            Assert.Equal(new object[] { Periodicity.Quarterly, Periodicity.SemiAnnually, Periodicity.Annually, Periodicity.CumulativeQuarterly,
                Periodicity.Daily, Periodicity.Monthly, Periodicity.Weekly }, ResolveEach<FAPeriodicityEnum>(FundamentalEnumResolver.ResolvePeriodicityEnum));
        }

        [Fact]
        public void EachCalendarTypeResolvesToTheServiceCalendarType()
        {
            // Fiscal, Calendar and Actual all fall to Calendar.
            Assert.Equal(new object[] { CalendarTypeXSD.Calendar, CalendarTypeXSD.Calendar, CalendarTypeXSD.Calendar, CalendarTypeXSD.NotApplicable },
                ResolveEach<FACalendarTypeEnum>(FundamentalEnumResolver.ResolveCalendarTypeEnum));
        }

        [Fact]
        public void EachFilingStatusResolvesToTheServiceFilingStatus()
        {
            Assert.Equal(new object[] { FilingStatusType.Preliminary, FilingStatusType.MostRecent, FilingStatusType.Restated, FilingStatusType.Original },
                ResolveEach<FAFilingStatusEnum>(FundamentalEnumResolver.ResolveFilingStatusEnum));
        }

        [Fact]
        public void EachConsolidationLevelAndNoneResolveToTheServiceChoice()
        {
            // The third level resolves to Default, the same value the null case below gets.
            Assert.Equal(new object[] { ParentConsolidatedChoice.Parent, ParentConsolidatedChoice.Consolidated, ParentConsolidatedChoice.Default },
                ResolveEach<FAConsolidationLevelEnum>(level => FundamentalEnumResolver.ResolveConsolidationLevelEnum(level)));
            Assert.Equal(ParentConsolidatedChoice.Default, FundamentalEnumResolver.ResolveConsolidationLevelEnum(null));
        }
    }
}
