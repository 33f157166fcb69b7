// Stand-in for the data model's ArdService3 web reference: the fundamentals parameter enums of the older ARD service.
namespace Talrotro.OfficeTools.DataModel.ArdService3
{
    public enum TemplateLevelEnum
    {
        TalrotroFundamentals,
        StandardLabels,
        AsReportedData
    }

    public enum DisplayOrderEnum
    {
        Chronological,
        ReverseChronological,
        ComparativePeriods
    }

    public enum PeriodicityEnum
    {
        Quarterly,
        SemiAnnually,
        Annually,
        CumulativeQuarterly,
        Daily,
        Monthly,
        Weekly
    }

    public enum CalendarTypeEnum
    {
        Fiscal,
        NotApplicable
    }

    public enum FilingStatusEnum
    {
        Preliminary,
        MostRecent,
        Restated,
        Original
    }

    public enum ConsolidationLevelEnum
    {
        Parent,
        Consolidated,
        Default
    }
}
