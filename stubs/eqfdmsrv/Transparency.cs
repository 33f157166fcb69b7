// Stand-in for the fundamentals service's (eqfdmsrv) transparency types: the V1/V2 requests and responses and the wrappers the data model uses them through.
using System.Xml.Serialization;

namespace eqfdmsrv
{
    public class HistrtOverride
    {
        public string name;
        public string value;
    }

    public class GetTransparencyRequest
    {
        public string ticker;
        public string transparencyMetricId;
        public string expectedValue;
        public string currency;
        public string startDate;
        public string endDate;
        public string correlationId;
        public string fiscalPeriod;
        public Periodicity periodicity;
        [XmlIgnore]
        public bool periodicitySpecified;
        public CalendarTypeXSD calendarType;
        [XmlIgnore]
        public bool calendarTypeSpecified;
        public int offsetFromCurrent;
        [XmlIgnore]
        public bool offsetFromCurrentSpecified;
        public ParentConsolidatedChoice consolidationLevel;
        [XmlIgnore]
        public bool consolidationLevelSpecified;
        public FilingStatusType filingStatus;
        [XmlIgnore]
        public bool filingStatusSpecified;
        public int fiscalYear;
        [XmlIgnore]
        public bool fiscalYearSpecified;
        public ClientIdentification clientId;
        [XmlElement("overrides")]
        public HistrtOverride[] overrides;
    }

    public class GetTransparencyRequestV2 : GetTransparencyRequest
    {
    }

    public class GetTransparencyData
    {
        public string url;
        public int fiscalYear;
        public string fiscalPeriod;
        public string fieldId;
        public string fieldDescription;
        public string operationId;
        public string value;
        public string ardXmlId;
        public string currency;
        public string units;
    }

    public class GetTransparencyResponse
    {
        public string summary;
        [XmlElement("transparencyTreeData")]
        public GetTransparencyData[] transparencyTreeData;
        public ErrorInfoResponse errorInfo;
    }

    public class GetTransparencyResponseV2 : GetTransparencyResponse
    {
    }

    // Transparency responses of the service's other kinds, named by the data model's interface.
    public class AsReportedTransparencyResponse
    {
    }

    public class ImpliedTransparencyResponse
    {
    }

    public class AsPresentedTransparencyResponse
    {
    }

    public class InstanceDocumentTransparencyResponse
    {
    }

    public class DocumentTransparencyResponse
    {
    }

    public class StockScreenerTransparencyResponse
    {
    }

    /// <summary>A transparency request of either version; <see cref="underlying"/> is what the request carries.</summary>
    public interface IGetTransparencyRequest
    {
        string ticker { get; set; }
        string transparencyMetricId { get; set; }
        string expectedValue { get; set; }
        string currency { get; set; }
        string startDate { get; set; }
        string endDate { get; set; }
        string correlationId { get; set; }
        string fiscalPeriod { get; set; }
        Periodicity periodicity { get; set; }
        bool periodicitySpecified { get; set; }
        CalendarTypeXSD calendarType { get; set; }
        bool calendarTypeSpecified { get; set; }
        int offsetFromCurrent { get; set; }
        bool offsetFromCurrentSpecified { get; set; }
        ParentConsolidatedChoice consolidationLevel { get; set; }
        bool consolidationLevelSpecified { get; set; }
        FilingStatusType filingStatus { get; set; }
        bool filingStatusSpecified { get; set; }
        int fiscalYear { get; set; }
        bool fiscalYearSpecified { get; set; }
        ClientIdentification clientId { get; set; }
        HistrtOverride[] overrides { get; set; }
        object underlying { get; }
    }

    public class GetTransparencyRequestWrapper : IGetTransparencyRequest
    {
        private readonly GetTransparencyRequest r;

        public GetTransparencyRequestWrapper(GetTransparencyRequest request)
        {
            r = request;
        }

        public string ticker { get { return r.ticker; } set { r.ticker = value; } }
        public string transparencyMetricId { get { return r.transparencyMetricId; } set { r.transparencyMetricId = value; } }
        public string expectedValue { get { return r.expectedValue; } set { r.expectedValue = value; } }
        public string currency { get { return r.currency; } set { r.currency = value; } }
        public string startDate { get { return r.startDate; } set { r.startDate = value; } }
        public string endDate { get { return r.endDate; } set { r.endDate = value; } }
        public string correlationId { get { return r.correlationId; } set { r.correlationId = value; } }
        public string fiscalPeriod { get { return r.fiscalPeriod; } set { r.fiscalPeriod = value; } }
        public Periodicity periodicity { get { return r.periodicity; } set { r.periodicity = value; } }
        public bool periodicitySpecified { get { return r.periodicitySpecified; } set { r.periodicitySpecified = value; } }
        public CalendarTypeXSD calendarType { get { return r.calendarType; } set { r.calendarType = value; } }
        public bool calendarTypeSpecified { get { return r.calendarTypeSpecified; } set { r.calendarTypeSpecified = value; } }
        public int offsetFromCurrent { get { return r.offsetFromCurrent; } set { r.offsetFromCurrent = value; } }
        public bool offsetFromCurrentSpecified { get { return r.offsetFromCurrentSpecified; } set { r.offsetFromCurrentSpecified = value; } }
        public ParentConsolidatedChoice consolidationLevel { get { return r.consolidationLevel; } set { r.consolidationLevel = value; } }
        public bool consolidationLevelSpecified { get { return r.consolidationLevelSpecified; } set { r.consolidationLevelSpecified = value; } }
        public FilingStatusType filingStatus { get { return r.filingStatus; } set { r.filingStatus = value; } }
        public bool filingStatusSpecified { get { return r.filingStatusSpecified; } set { r.filingStatusSpecified = value; } }
        public int fiscalYear { get { return r.fiscalYear; } set { r.fiscalYear = value; } }
        public bool fiscalYearSpecified { get { return r.fiscalYearSpecified; } set { r.fiscalYearSpecified = value; } }
        public ClientIdentification clientId { get { return r.clientId; } set { r.clientId = value; } }
        public HistrtOverride[] overrides { get { return r.overrides; } set { r.overrides = value; } }
        public object underlying { get { return r; } }
    }

    public class GetTransparencyRequestWrapperV2 : GetTransparencyRequestWrapper
    {
        public GetTransparencyRequestWrapperV2(GetTransparencyRequestV2 request)
            : base(request)
        {
        }
    }

    /// <summary>A transparency response of either version.</summary>
    public interface IGetTransparencyResponse
    {
        string summary { get; set; }
        GetTransparencyData[] transparencyTreeData { get; set; }
        ErrorInfoResponse errorInfo { get; set; }
    }

    public class GetTransparencyResponseWrapper : IGetTransparencyResponse
    {
        private readonly GetTransparencyResponse r;

        public GetTransparencyResponseWrapper(GetTransparencyResponse response)
        {
            r = response;
        }

        public string summary { get { return r.summary; } set { r.summary = value; } }
        public GetTransparencyData[] transparencyTreeData { get { return r.transparencyTreeData; } set { r.transparencyTreeData = value; } }
        public ErrorInfoResponse errorInfo { get { return r.errorInfo; } set { r.errorInfo = value; } }
    }

    public class GetTransparencyResponseWrapperV2 : GetTransparencyResponseWrapper
    {
        public GetTransparencyResponseWrapperV2(GetTransparencyResponseV2 response)
            : base(response)
        {
        }
    }
}
