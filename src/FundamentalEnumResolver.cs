/*
 * Converts the FA enum values into the matching enum values of one of two fundamental back ends,
 * chosen by a static flag: ArdService3 types when the flag is true, eqfdmsrv types when it is
 * false. Each method returns its result boxed as object, so callers must cast it to the enum type
 * of the back end in use. Values with no case of their own fall to a fixed default in each branch.
 * The static constructor sets the flag to false, and no other code in this class assigns it.
 */
using NLog;

namespace Talrotro.OfficeTools.DataModel
{
	/// <summary>
	/// Resolves the Historical enums depending of the FA and EQF used services (versions, etc.)
	/// </summary>
	public static class FundamentalEnumResolver
	{
		/// <summary>
		/// Every Resolve method reads this flag to pick which back end's enum types to produce.
		/// </summary>
		private static bool _isUsingTheOldFundamentalService;
		private static readonly Logger LOGGER = LogManager.GetCurrentClassLogger();

		static FundamentalEnumResolver()
		{
			// Starts false, which selects the eqfdmsrv branch in each method.
			_isUsingTheOldFundamentalService = false;
		}

		/// <summary>
		/// Has only an ArdService3 branch. When the flag is false, result keeps its initial null,
		/// and callers receive null rather than an enum value.
		/// </summary>
		public static object ResolveTemplateLevelEnum(FATemplateLevelEnum templateLevel)
		{
			object result = null;

			// if it is using the old FA service
			if (_isUsingTheOldFundamentalService)
			{
				// gets the FA32 template level enum instance
				switch (templateLevel)
				{
					case FATemplateLevelEnum.AsReportedData:
						result = ArdService3.TemplateLevelEnum.AsReportedData;
						break;
					case FATemplateLevelEnum.TalrotroFundamentals:
						result = ArdService3.TemplateLevelEnum.TalrotroFundamentals;
						break;
					case FATemplateLevelEnum.StandardLabels:
						result = ArdService3.TemplateLevelEnum.StandardLabels;
						break;
					// Any value without its own case maps to TalrotroFundamentals.
					default:
						result = ArdService3.TemplateLevelEnum.TalrotroFundamentals;
						break;
				}
			}

			return result;
		}

		/// <summary>
		/// Both branches return Chronological for any value they do not list.
		/// </summary>
		public static object ResolveDisplayOrderEnum(FADisplayOrderEnum displayOrder)
		{
			object result = null;

			// if it is using the old FA service
			if (_isUsingTheOldFundamentalService)
			{
				// gets the FA32 display order enum instance
				switch (displayOrder)
				{
					case FADisplayOrderEnum.Chronological:
						result = ArdService3.DisplayOrderEnum.Chronological;
						break;
					case FADisplayOrderEnum.ComparativePeriods:
						result = ArdService3.DisplayOrderEnum.ComparativePeriods;
						break;
					case FADisplayOrderEnum.ReverseChronological:
						result = ArdService3.DisplayOrderEnum.ReverseChronological;
						break;
					default:
						result = ArdService3.DisplayOrderEnum.Chronological;
						break;
				}
			}
            else // EQF is in use
            {
                // The eqfdmsrv mapping has no ComparativePeriods case, so that input falls to the
                // default and becomes Chronological, while the ArdService3 branch keeps it
                // distinct.
                switch (displayOrder)
                {
                    case FADisplayOrderEnum.Chronological:
                        result = eqfdmsrv.DisplayOrder.Chronological;
                        break;
                    case FADisplayOrderEnum.ReverseChronological:
                        result = eqfdmsrv.DisplayOrder.ReverseChronological;
                        break;
                    default:
                        result = eqfdmsrv.DisplayOrder.Chronological;
                        break;
                }
            }

			return result;
		}

		/// <summary>
		/// Both branches list the same seven named periodicities. Anything else, such as an int
		/// cast to the enum outside its defined values, becomes Quarterly.
		/// </summary>
		public static object ResolvePeriodicityEnum(FAPeriodicityEnum periodicity)
		{
			object result = null;

			// if it is using the old FA service
			if (_isUsingTheOldFundamentalService)
			{
				// gets the FA32 periodicity enum instance
				switch (periodicity)
				{
					case FAPeriodicityEnum.Annually:
						result = ArdService3.PeriodicityEnum.Annually;
						break;
					case FAPeriodicityEnum.CumulativeQuarterly:
						result = ArdService3.PeriodicityEnum.CumulativeQuarterly;
						break;
					case FAPeriodicityEnum.Daily:
						result = ArdService3.PeriodicityEnum.Daily;
						break;
					case FAPeriodicityEnum.Monthly:
						result = ArdService3.PeriodicityEnum.Monthly;
						break;
					case FAPeriodicityEnum.Quarterly:
						result = ArdService3.PeriodicityEnum.Quarterly;
						break;
					case FAPeriodicityEnum.SemiAnnually:
						result = ArdService3.PeriodicityEnum.SemiAnnually;
						break;
					case FAPeriodicityEnum.Weekly:
						result = ArdService3.PeriodicityEnum.Weekly;
						break;
					default:
						result = ArdService3.PeriodicityEnum.Quarterly;
						break;
				}
			}
            else // EQF is in use
            {
                // Mirrors the ArdService3 mapping one for one, including the Quarterly fallback.
                switch (periodicity)
                {
                    case FAPeriodicityEnum.Annually:
                        result = eqfdmsrv.Periodicity.Annually;
                        break;
                    case FAPeriodicityEnum.CumulativeQuarterly:
                        result = eqfdmsrv.Periodicity.CumulativeQuarterly;
                        break;
                    case FAPeriodicityEnum.Daily:
                        result = eqfdmsrv.Periodicity.Daily;
                        break;
                    case FAPeriodicityEnum.Monthly:
                        result = eqfdmsrv.Periodicity.Monthly;
                        break;
                    case FAPeriodicityEnum.Quarterly:
                        result = eqfdmsrv.Periodicity.Quarterly;
                        break;
                    case FAPeriodicityEnum.SemiAnnually:
                        result = eqfdmsrv.Periodicity.SemiAnnually;
                        break;
                    case FAPeriodicityEnum.Weekly:
                        result = eqfdmsrv.Periodicity.Weekly;
                        break;
                    default:
                        result = eqfdmsrv.Periodicity.Quarterly;
                        break;
                }
            }

			return result;
		}

		/// <summary>
		/// The two back ends default differently. The ArdService3 branch maps everything except
		/// NotApplicable to Fiscal, while the eqfdmsrv branch maps everything except NotApplicable
		/// to Calendar.
		/// </summary>
		public static object ResolveCalendarTypeEnum(FACalendarTypeEnum calendarType)
		{
			object result = null;

			// if it is using the old FA service
			if (_isUsingTheOldFundamentalService)
			{
				// gets the FA32 calendar type enum instance
				switch (calendarType)
				{
					case FACalendarTypeEnum.NotApplicable:
						result = ArdService3.CalendarTypeEnum.NotApplicable;
						break;
					default:
						result = ArdService3.CalendarTypeEnum.Fiscal;
						break;
				}
			}
            else // EQF is in use
            {
                // gets the EQF calendarType
                switch (calendarType)
                {
                    case FACalendarTypeEnum.NotApplicable:
                        result = eqfdmsrv.CalendarTypeXSD.NotApplicable;
                        break;
                    case FACalendarTypeEnum.Calendar:
                        result = eqfdmsrv.CalendarTypeXSD.Calendar;
                        break;
                    default:
                        result = eqfdmsrv.CalendarTypeXSD.Calendar;
                        break;
                }
            }

			return result;
		}

		/// <summary>
		/// Both branches map the four named statuses to their counterparts and send anything else
		/// to MostRecent.
		/// </summary>
		public static object ResolveFilingStatusEnum(FAFilingStatusEnum filingStatus)
		{
			object result = null;

			// if it is using the old FA service
			if (_isUsingTheOldFundamentalService)
			{
				// gets the FA32 filing status enum instance
				switch (filingStatus)
				{
					case FAFilingStatusEnum.MostRecent:
						result = ArdService3.FilingStatusEnum.MostRecent;
						break;
					case FAFilingStatusEnum.Original:
						result = ArdService3.FilingStatusEnum.Original;
						break;
					case FAFilingStatusEnum.Preliminary:
						result = ArdService3.FilingStatusEnum.Preliminary;
						break;
					case FAFilingStatusEnum.Restated:
						result = ArdService3.FilingStatusEnum.Restated;
						break;
					default:
						result = ArdService3.FilingStatusEnum.MostRecent;
						break;
				}
			}
            else // EQF is in use
            {
                switch (filingStatus)
                {
                    case FAFilingStatusEnum.MostRecent:
                        result = eqfdmsrv.FilingStatusType.MostRecent;
                        break;
                    case FAFilingStatusEnum.Original:
                        result = eqfdmsrv.FilingStatusType.Original;
                        break;
                    case FAFilingStatusEnum.Preliminary:
                        result = eqfdmsrv.FilingStatusType.Preliminary;
                        break;
                    case FAFilingStatusEnum.Restated:
                        result = eqfdmsrv.FilingStatusType.Restated;
                        break;
                    default:
                        result = eqfdmsrv.FilingStatusType.MostRecent;
                        break;
                }
            }

			return result;
		}

		/// <summary>
		/// Takes a nullable value. Null, an explicit Default and any value without its own case all
		/// resolve to the back end's Default.
		/// </summary>
		public static object ResolveConsolidationLevelEnum(FAConsolidationLevelEnum? consolidationLevel)
		{
			object result = null;

			// if it is using the old FA service
			if (_isUsingTheOldFundamentalService)
			{
				// The HasValue check has to come first, because reading Value on a null nullable
				// throws InvalidOperationException.
				if (consolidationLevel.HasValue)
				{
					// gets the FA32 consolidationLevel enum instance
					switch (consolidationLevel.Value)
					{
						case FAConsolidationLevelEnum.Parent:
							result = ArdService3.ConsolidationLevelEnum.Parent;
							break;
						case FAConsolidationLevelEnum.Consolidated:
							result = ArdService3.ConsolidationLevelEnum.Consolidated;
							break;
						case FAConsolidationLevelEnum.Default:
							result = ArdService3.ConsolidationLevelEnum.Default;
							break;
						default:
							result = ArdService3.ConsolidationLevelEnum.Default;
							break;
					}
				}
				else
				{
					result = ArdService3.ConsolidationLevelEnum.Default;
				}
			}
            else // EQF is in use
            {
                // gets the EQF consolidation level enum instance
                if (consolidationLevel.HasValue)
                {
                    // Parent and Consolidated map to their eqfdmsrv counterparts, and every other
                    // value resolves to ParentConsolidatedChoice.Default.
                    switch (consolidationLevel.Value)
                    {
                        case FAConsolidationLevelEnum.Parent:
                            result = eqfdmsrv.ParentConsolidatedChoice.Parent;
                            break;
                        case FAConsolidationLevelEnum.Consolidated:
                            result = eqfdmsrv.ParentConsolidatedChoice.Consolidated;
                            break;
                        case FAConsolidationLevelEnum.Default:
                            result = eqfdmsrv.ParentConsolidatedChoice.Default;
                            break;
                        default:
                            result = eqfdmsrv.ParentConsolidatedChoice.Default;
                            break;
                    }
                }
                else
                {
                    result = eqfdmsrv.ParentConsolidatedChoice.Default;
                }
            }

			return result;
		}
	}
}
