// Stand-in for the fundamentals service's (eqfdmsrv) generated enums and constants: the members the data model names.
namespace eqfdmsrv
{
    /// <summary>The element name of the request a <see cref="Request"/> carries.</summary>
    public enum ItemChoiceType1
    {
        DataRequest,
        DataRequestV2,
        DlDataRequest,
        FieldDescriptionRequest,
        GetSecurityInfoRequest,
        GetSegSeedRequest,
        GetTemplatesRequest,
        GetTransparencyRequest,
        GetTransparencyRequestV2,
        MetaDataRequest,
        PeriodNotesRequest,
        SegTransparencyRequest
    }

    public enum CalendarTypeXSD
    {
        Company,
        Calendar,
        NotApplicable
    }

    public enum ParentConsolidatedChoice
    {
        Unspecified,
        Parent,
        Consolidated,
        Default,
        ALL,
        CONS,
        UNCONS
    }

    public enum FilingStatusType
    {
        Default,
        MostRecent,
        Original,
        Preliminary,
        Restated
    }

    public enum DisplayOrder
    {
        Ascending,
        Chronological,
        ReverseChronological
    }

    public enum Periodicity
    {
        Annual,
        Annually,
        Quarterly,
        CumulativeQuarterly,
        Daily,
        Monthly,
        SemiAnnually,
        Weekly,
        FiscalYearToDate,
        Indifferent,
        Latest
    }

    public enum DlPeriodicity
    {
        Indifferent,
        Annual,
        ScalarTotal,
        Latest,
        Quarterly
    }

    public enum GetUserPreferences
    {
        Yes,
        IncludeGo
    }

    public enum GetPeriods
    {
        Annual
    }

    public enum ParentConsolidatedIndicator
    {
        Increasing,
        Decreasing
    }

    public enum ParentConsolidationLevel
    {
        Parent,
        Consolidated
    }

    public enum Unit
    {
        Millions
    }

    public enum TemplateType
    {
        quickTemplate,
        standardTemplate
    }

    public enum PgeoRequestType
    {
        PGDL
    }

    public enum ThousandsSeparator
    {
        Comma
    }

    public enum UserDefaultScaling
    {
        Default
    }

    public enum GrowthOrAverageType
    {
        None
    }

    public enum GetTemplatesRequestType
    {
        Any
    }

    /// <summary>Template ids that FundamentalDataMapper.GetPGEO maps to a <see cref="DESIRED_PGEO"/> value.</summary>
    public enum BAL_TEMPLATE
    {
        INCOME_STMT = 1,
        BALANCE_SHEET = 2,
        ALL_ESTIMATES = 4
    }

    /// <summary>Values of a data request's withPGEO for the <see cref="BAL_TEMPLATE"/> templates; none is an <see cref="OptionPGEO"/> value.</summary>
    public enum DESIRED_PGEO
    {
        ANNUAL = 3,
        QUARTERLY = 4,
        WILDCARD = 5
    }

    /// <summary>Values of a data request's withPGEO asking for the product (PGDL) or geographic (GODL) segments.</summary>
    public static class OptionPGEO
    {
        public const int PGDL = 1;
        public const int GODL = 2;
    }
}
