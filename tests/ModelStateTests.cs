/*
 * Checks how StateModels reports adds, removes and the property changes of the models it holds.
 * Checks how a fundamentals parameter model derives its date range from fixed or relative
 * time-series settings. Also covers how default currency names read back and how validity,
 * semi-annual periodicity and scaling factor are reported.
 */
using System;
using System.Collections.Generic;
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class ModelStateTests
    {
        [Fact]
        public void StateModelsPassAddsUpdatesAndRemovesToTheirListener()
        {
            var state = new StateModels();
            var seen = new List<EventArgs>();
            // A single listener receives the container's add and remove events and also the
            // property events of every model added to it.
            state.ModelStateChanged += (sender, e) => seen.Add(e);
            var parameters = new FundamentalsParametersModel();
            var layout = new LayoutOptionsModel();

            state.Add(FundamentalsParametersModel.MODEL_NAME, parameters);
            state.Add(LayoutOptionsModel.MODEL_NAME, layout);
            parameters.Periodicity = FAPeriodicityEnum.Annually;
            layout.LayoutPath = LayoutOptionsModel.LayoutType.Fundamentals;
            // Exactly five events in this order: two adds, one property change from each model,
            // then the removal keyed by name.
            state.Remove(LayoutOptionsModel.MODEL_NAME);

            Assert.Equal(FundamentalsParametersModel.MODEL_NAME, ((AddStateModelEventArgs)seen[0]).Key);
            Assert.Equal(LayoutOptionsModel.MODEL_NAME, ((AddStateModelEventArgs)seen[1]).Key);
            Assert.Equal(FundamentalsParametersModelProperty.Periodicity, ((FundamentalsParametersModelEventArgs)seen[2]).Property);
            Assert.Equal(LayoutOptionsModelProperty.LayoutPath, ((LayoutOptionsModelEventArgs)seen[3]).Property);
            Assert.Equal(LayoutOptionsModel.MODEL_NAME, ((RemoveStateModelEventArgs)seen[4]).Key);
            Assert.Equal(5, seen.Count);
        }

        [Fact]
        public void AFixedTimeSeriesRunsBetweenItsDatesUnlessARangeIsSet()
        {
            // With no range set, the range comes from the fixed start and end dates.
            var parameters = new FundamentalsParametersModel
            {
                FixedFromDateTime = new DateTime(2020, 1, 15), FixedToDateTime = new DateTime(2021, 6, 30, 14, 5, 0)
            };
            Assert.Equal("20200115", parameters.DateRange.StartDate.ToString());
            // The end date prints as eight digits with the time of day dropped.
            Assert.Equal("20210630", parameters.DateRange.EndDate.ToString());

            var range = new ExtendedDateRange(new ExtendedDate("-4FY"), new ExtendedDate(new DateTime(2024, 1, 1)));
            // A range set outright replaces the derived one and is handed back as the same
            // instance.
            parameters.DateRange = range;
            Assert.Same(range, parameters.DateRange);
        }

        /// <summary>
        /// The relative start is "ED-", the period count, then a calendar letter and a periodicity
        /// letter. For example, 8 periods, Fiscal and Annually give "ED-8FY".
        /// </summary>
        [Theory]
        [InlineData(FACalendarTypeEnum.Fiscal, FAPeriodicityEnum.Annually, "ED-8FY")]
        [InlineData(FACalendarTypeEnum.Calendar, FAPeriodicityEnum.CumulativeQuarterly, "ED-8CQ")]
        [InlineData(FACalendarTypeEnum.Actual, FAPeriodicityEnum.SemiAnnually, "ED-8AS")]
        public void ARelativeTimeSeriesCountsPeriodsBackFromItsDate(FACalendarTypeEnum calendar, FAPeriodicityEnum periodicity, string start)
        {
            var parameters = new FundamentalsParametersModel
            {
                TimeSeriesType = FundamentalsParametersModel.TimeSeriesTypeEnum.Relative,
                NumberOfPeriods = 8,
                CalendarType = calendar,
                Periodicity = periodicity,
                RelativeDateTime = new DateTime(2024, 3, 31)
            };

            ExtendedDateRange range = parameters.DateRange;

            Assert.Equal(start, range.StartDate.ToString());
            // The end of a relative range is the relative date itself.
            Assert.Equal("20240331", range.EndDate.ToString());
        }

        [Fact]
        public void DefaultCurrenciesReadBackAsNull()
        {
            // "Default" and "Security Default" both read back as null, while a currency code
            // passes through unchanged.
            Assert.Null(new FundamentalsParametersModel { Currency = "Default" }.Currency);
            Assert.Null(new FundamentalsParametersModel { Currency = "Security Default" }.Currency);
            Assert.Equal("GBP", new FundamentalsParametersModel { Currency = "GBP" }.Currency);
        }

        [Fact]
        public void ValiditySemiAnnualPeriodicityAndScalingFactorAreReported()
        {
            var parameters = new FundamentalsParametersModel();
            var validity = new List<bool>();
            parameters.modelValidEventHandler += args => validity.Add(args.IsValid);
            Assert.False(parameters.HasSemiAnnualPeriodicity);
            Assert.True(parameters.IsScalingFactorValid);

            // Only this explicit call reaches the validity handler. The periodicity and
            // scaling-factor sets below add nothing to the list.
            parameters.UpdateModelValidity(false);
            parameters.Periodicity = FAPeriodicityEnum.SemiAnnually;
            // A scaling factor of 0 is reported as invalid.
            parameters.ScalingFactor = new ScalingFactor(0);

            Assert.Equal(new[] { false }, validity);
            Assert.True(parameters.HasSemiAnnualPeriodicity);
            Assert.False(parameters.IsScalingFactorValid);
        }
    }
}
