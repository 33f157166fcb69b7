/*
 * Defines the option sets for a fundamentals request: calendarization, consolidation level,
 * display order, filing status, periodicity and template level. It also declares a read-only
 * interface that exposes one chosen value of each, together with the security, date range,
 * currency, template id and scaling factor.
 */
using Talrotro.OfficeTools.DataModel.Bas;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
	public enum FACalendarTypeEnum
	{
		Fiscal,
		Calendar,
		Actual,
		NotApplicable
	}

	public enum FAConsolidationLevelEnum
	{
		Parent,
		Consolidated,
		Default
	}

	public enum FADisplayOrderEnum
	{
		Chronological,
		ReverseChronological,
		ComparativePeriods
	}

	public enum FAFilingStatusEnum
	{
		Preliminary,
		MostRecent,
		Restated,
		Original
	}

	public enum FAPeriodicityEnum
	{
		Quarterly,
		SemiAnnually,
		Annually,
		CumulativeQuarterly,
		Daily,
		Monthly,
		Weekly
	}

	public enum FATemplateLevelEnum
	{
		TalrotroFundamentals,
		StandardLabels,
		AsReportedData
	}

	/// <summary>
	/// Names each parameter separately and splits the date range into fixed from, fixed to and
	/// relative parts.
	/// </summary>
	public enum FundamentalsParametersModelProperty
	{
		DisplayOrder,
		FilingStatus,
		Currency,
		ConsolidationLevel,
		CalendarType,
		Periodicity,
		FixedFromDateTime,
		FixedToDateTime,
		RelativeDateTime,
		TimeSeriesType,
		NumberOfPeriods,
		ScalingFactor
	}

	#region Standard Interfaces
	/// <summary>
	/// Read side only; no member here lets a caller change a value.
	/// </summary>
	public interface IFundamentalsParametersReader
	{
		Security SecurityTyped { get; }
		string SecurityName { get; }
		ExtendedDateRange DateRange { get; }
		FAPeriodicityEnum Periodicity { get; }
		FACalendarTypeEnum CalendarType { get; }
		FADisplayOrderEnum DisplayOrder { get; }
		string Currency { get; }
		int TemplateId { get; }
		FATemplateLevelEnum TemplateLevel { get; }
		FAFilingStatusEnum FilingStatus { get; }
		FAConsolidationLevelEnum ConsolidateLevel { get; }
		ScalingFactor ScalingFactor { get; }
	}
	#endregion
}
