/*
 * Holds the parameter set for a fundamentals request: display order, filing status, currency,
 * consolidation level, calendar type, periodicity, scaling factor and a date range that is either
 * fixed or relative. Every property setter except DateRange stores its value and then reports the
 * changed property through the inherited FireUpdateModelEvent. That report reaches the state
 * models only after RegisterStateModels has been called. DateRange is built on demand from
 * TimeSeriesType and the date fields, unless a range was assigned explicitly. Validity is reported
 * separately, through UpdateModelValidity and its own event.
 */
using System;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
   public class FundamentalsParametersModel : Model
   {
      /// <summary>
      /// Chooses how GetExtendedDateRange builds the range: Fixed uses FixedFromDateTime to
      /// FixedToDateTime, and Relative uses a period code built from NumberOfPeriods, CalendarType
      /// and Periodicity, ending at RelativeDateTime.
      /// </summary>
      public enum TimeSeriesTypeEnum
      {
         Fixed,
         Relative
      }
      public static readonly string MODEL_NAME = "FundamentalsParametersModel";
      private FADisplayOrderEnum _displayOrder;
      private FAFilingStatusEnum _filingStatus;
      private string _currency;
      private FAConsolidationLevelEnum _consolidationLevel;
      private FACalendarTypeEnum _calendarType;
      private FAPeriodicityEnum _periodicity;
      private DateTime _fixedToDateTime;
      private DateTime _fixedFromDateTime;
      private DateTime _relativeDateTime;
      private TimeSeriesTypeEnum _timeSeriesType;
      private int _numOfPeriods;
      private ExtendedDateRange _dateRange;
      private ScalingFactor _scalingFactor;

      /// <summary>
      /// Validity notifications go straight to subscribers of this event and do not pass through
      /// the registered state models.
      /// </summary>
      public delegate void ModelValidEventHandler(FundamentalsParametersModelValidEventArgs args);
      public event ModelValidEventHandler modelValidEventHandler;

      /// <summary>
      /// The defaults are assigned through the property setters, so each one fires an update event.
      /// No state models can be registered yet, so FireUpdateModelEvent drops all of them.
      /// </summary>
      public FundamentalsParametersModel()
      {
         DisplayOrder = FADisplayOrderEnum.Chronological;
         FilingStatus = FAFilingStatusEnum.MostRecent;
         Currency = null;
         ConsolidationLevel = FAConsolidationLevelEnum.Default;
         CalendarType = FACalendarTypeEnum.Calendar;
         Periodicity = FAPeriodicityEnum.Quarterly;
         // Starts on day 1 of the current month one year back. For example, if the current month
         // is 7 of year Y, the start is day 1 of month 7 of year Y-1.
         FixedFromDateTime = new DateTime(DateTime.Now.Year - 1, DateTime.Now.Month, 1);
         // Both this end date and RelativeDateTime keep the current time of day, not only the
         // date.
         FixedToDateTime = DateTime.Now;
         RelativeDateTime = DateTime.Now;
         TimeSeriesType = TimeSeriesTypeEnum.Fixed;
         NumberOfPeriods = 10;
         ScalingFactor = null;
      }

      public FADisplayOrderEnum DisplayOrder
      {
         get
         {
            return _displayOrder;
         }
         set
         {
            _displayOrder = value;
            FireUpdateModelEvent(new FundamentalsParametersModelEventArgs(FundamentalsParametersModelProperty.DisplayOrder));
         }
      }

      public FAFilingStatusEnum FilingStatus
      {
         get
         {
            return _filingStatus;
         }
         set
         {
            _filingStatus = value;
            FireUpdateModelEvent(new FundamentalsParametersModelEventArgs(FundamentalsParametersModelProperty.FilingStatus));
         }
      }

      public string Currency
      {
         get
         {
            return _currency;
         }
         set
         {
            _currency = value;
            // The two placeholder labels are stored as null, the same value the constructor sets,
            // so "no explicit currency" has a single representation. Any other string, including
            // an empty one, is kept as given.
            if ((_currency == "Default") || (_currency == "Security Default"))
            {
               _currency = null;
            }
            FireUpdateModelEvent(new FundamentalsParametersModelEventArgs(FundamentalsParametersModelProperty.Currency));
         }
      }

      public FAConsolidationLevelEnum ConsolidationLevel
      {
         get
         {
            return _consolidationLevel;
         }
         set
         {
            _consolidationLevel = value;
            FireUpdateModelEvent(new FundamentalsParametersModelEventArgs(FundamentalsParametersModelProperty.ConsolidationLevel));
         }
      }

      public FACalendarTypeEnum CalendarType
      {
         get
         {
            return _calendarType;
         }
         set
         {
            _calendarType = value;
            FireUpdateModelEvent(new FundamentalsParametersModelEventArgs(FundamentalsParametersModelProperty.CalendarType));
         }
      }
      public FAPeriodicityEnum Periodicity
      {
         get
         {
            return _periodicity;
         }
         set
         {
            _periodicity = value;
            FireUpdateModelEvent(new FundamentalsParametersModelEventArgs(FundamentalsParametersModelProperty.Periodicity));
         }
      }

      public DateTime FixedFromDateTime
      {
         get
         {
            return _fixedFromDateTime;
         }
         set
         {
             _fixedFromDateTime = value;
             FireUpdateModelEvent(new FundamentalsParametersModelEventArgs(FundamentalsParametersModelProperty.FixedFromDateTime));
         }
      }

      public DateTime FixedToDateTime
      {
         get
         {
            return _fixedToDateTime;
         }
         set
         {
            _fixedToDateTime = value;
            FireUpdateModelEvent(new FundamentalsParametersModelEventArgs(FundamentalsParametersModelProperty.FixedToDateTime));
         }
      }

      /// <summary>
      /// An explicitly assigned range wins over the derived one. While _dateRange is non-null,
      /// later changes to the date, period or type properties do not affect what this getter
      /// returns.
      /// </summary>
      public ExtendedDateRange DateRange
      {
         get
         {
            if (_dateRange != null) return _dateRange;
            return GetExtendedDateRange();
         }
         set
         {
            // Unlike the other setters, this one raises no update event. Assigning null brings
            // back the derived range.
            _dateRange = value;
         }
      }
      public DateTime RelativeDateTime
      {
         get
         {
            return _relativeDateTime;
         }
         set
         {
            _relativeDateTime = value;
            FireUpdateModelEvent(new FundamentalsParametersModelEventArgs(FundamentalsParametersModelProperty.RelativeDateTime));
         }
      }

      public TimeSeriesTypeEnum TimeSeriesType
      {
         get
         {
            return _timeSeriesType;
         }
         set
         {
            _timeSeriesType = value;
            FireUpdateModelEvent(new FundamentalsParametersModelEventArgs(FundamentalsParametersModelProperty.TimeSeriesType));
         }
      }
      public int NumberOfPeriods
      {
         get
         {
            return _numOfPeriods;
         }
         set
         {
            _numOfPeriods = value;
            FireUpdateModelEvent(new FundamentalsParametersModelEventArgs(FundamentalsParametersModelProperty.NumberOfPeriods));
         }
      }

      /// <summary>
      /// Relative mode builds a period code from "ED-", the period count, one calendar letter and
      /// one periodicity letter. For example, 10 periods with Calendar and Quarterly give
      /// "ED-10CQ". That code is the start of the range and RelativeDateTime is its end. Fixed mode
      /// wraps the two fixed dates. The result is recomputed on every call.
      /// </summary>
      private ExtendedDateRange GetExtendedDateRange()
      {
         if (TimeSeriesType == TimeSeriesTypeEnum.Relative)
         {
            System.Text.StringBuilder dateRangeBuilder = new System.Text.StringBuilder("ED-");
            dateRangeBuilder.Append(NumberOfPeriods.ToString());
            switch (CalendarType)
            {
               case FACalendarTypeEnum.Actual:
                  dateRangeBuilder.Append("A");
                  break;
               case FACalendarTypeEnum.Calendar:
                  dateRangeBuilder.Append("C");
                  break;
               case FACalendarTypeEnum.Fiscal:
                  dateRangeBuilder.Append("F");
                  break;
               default:
                  // Any calendar value not listed above makes the DateRange getter throw while in
                  // Relative mode.
                  throw new ArgumentException("Unknown calendar type " + CalendarType.ToString());
            }
            switch (Periodicity)
            {
               case FAPeriodicityEnum.Annually:
                  dateRangeBuilder.Append("Y");
                  break;
               // Cumulative quarterly maps to the same "Q" letter as plain quarterly, so the two
               // produce identical codes.
               case FAPeriodicityEnum.CumulativeQuarterly:
                  dateRangeBuilder.Append("Q");
                  break;
               case FAPeriodicityEnum.Daily:
                  dateRangeBuilder.Append("D");
                  break;
               case FAPeriodicityEnum.Monthly:
                  dateRangeBuilder.Append("M");
                  break;
               case FAPeriodicityEnum.Quarterly:
                  dateRangeBuilder.Append("Q");
                  break;
               case FAPeriodicityEnum.SemiAnnually:
                  dateRangeBuilder.Append("S");
                  break;
               case FAPeriodicityEnum.Weekly:
                  dateRangeBuilder.Append("W");
                  break;
               default:
                  // Any periodicity not listed, in Relative mode, makes the DateRange getter
                  // throw.
                  throw new ArgumentException("Unknown periodicity " + Periodicity.ToString());
            }
            return new ExtendedDateRange(new ExtendedDate(dateRangeBuilder.ToString()), new ExtendedDate(RelativeDateTime));
         }
         else
         {
            return new ExtendedDateRange(new ExtendedDate(FixedFromDateTime), new ExtendedDate(FixedToDateTime));
         }
      }

      /// <summary>
      /// Raises the validity event with the caller's flag when there is a subscriber, and does
      /// nothing otherwise.
      /// </summary>
      public void UpdateModelValidity(bool isValid)
      {
         if (modelValidEventHandler != null)
            modelValidEventHandler(new FundamentalsParametersModelValidEventArgs(isValid));
      }

      public bool HasSemiAnnualPeriodicity
      {
         get
         {
            try
            {
               return (_periodicity == FAPeriodicityEnum.SemiAnnually);
            }
            catch
            {
               return (false);
            }
         }
      }

      public ScalingFactor ScalingFactor
      {
         get
         {
            return _scalingFactor;
         }
         set
         {
            _scalingFactor = value;
            FireUpdateModelEvent(new FundamentalsParametersModelEventArgs(FundamentalsParametersModelProperty.ScalingFactor));
         }
      }
      /// <summary>
      /// A null scaling factor counts as valid. Otherwise the answer comes from the scaling factor
      /// itself.
      /// </summary>
      public bool IsScalingFactorValid
      {
         get
         {
            bool scalingFactorValid = true;
            if (ScalingFactor != null)
               scalingFactorValid = ScalingFactor.IsScalingFactorValid;
            return scalingFactorValid;
         }
      }
   }
}
