// Stand-in for the fundamentals service's (eqfdmsrv) generated request types: the envelope and the requests the data model sends.
using System;
using System.Xml.Serialization;

namespace eqfdmsrv
{
    /// <summary>The request envelope: one request, its element name given by <see cref="ItemElementName"/>.</summary>
    public class Request
    {
        [XmlElement("DataRequest", typeof(DataRequestType))]
        [XmlElement("DataRequestV2", typeof(DataRequestType))]
        [XmlElement("DlDataRequest", typeof(DlDataRequest))]
        [XmlElement("FieldDescriptionRequest", typeof(FieldDescriptionRequestType))]
        [XmlElement("GetSecurityInfoRequest", typeof(GetSecurityInfoRequest))]
        [XmlElement("GetSegSeedRequest", typeof(GetSegSeedRequest))]
        [XmlElement("GetTemplatesRequest", typeof(GetTemplatesRequest))]
        [XmlElement("GetTransparencyRequest", typeof(GetTransparencyRequest))]
        [XmlElement("GetTransparencyRequestV2", typeof(GetTransparencyRequestV2))]
        [XmlElement("MetaDataRequest", typeof(MetaDataRequestType))]
        [XmlElement("PeriodNotesRequest", typeof(PeriodNotesRequestType))]
        [XmlElement("SegTransparencyRequest", typeof(SegTransparencyRequest))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item;

        [XmlIgnore]
        public ItemChoiceType1 ItemElementName;
    }

    public class ClientIdentification
    {
        public int pwhoId;
    }

    public class DateRange
    {
        public string beginDate;
        public string endDate;
    }

    public class GrowthOrAverage
    {
        public GrowthOrAverageType type;
        public int numPeriods;
    }

    /// <summary>A template's data for a security (DataRequest and DataRequestV2).</summary>
    public class DataRequestType
    {
        public int templateId;
        public string ticker;
        public string currency;
        public FilingStatusType filingStatus1;
        public FilingStatusType filingStatus2;
        public DateRange dateRange;
        public Periodicity periodicity;
        public DisplayOrder displayOrder;
        public int consecutiveNARule;
        [XmlIgnore]
        public bool consecutiveNARuleSpecified;
        public ParentConsolidatedChoice consolidationStatus;
        public CalendarTypeXSD calenderType;
        public bool allowDynamicT12;
        public bool checkForGrowthAvgAllNa;
        public bool getFieldMnemonic;
        public bool suppressArdNA;
        [XmlIgnore]
        public bool suppressArdNASpecified;
        public bool allowQuickFields;
        public bool allowCustomFields;
        public bool includeCdp;
        public bool includeRefItems;
        public bool showOperationIds;
        [XmlIgnore]
        public bool showOperationIdsSpecified;
        public ClientIdentification clientIdentification;
        public int withPGEO;
        [XmlIgnore]
        public bool withPGEOSpecified;
        public int numEstimatesRequested;
        [XmlElement("fieldList")]
        public string[] fieldList;
        public string secret;
        public ThousandsSeparator thousandsSeparator;
        public UserDefaultScaling scaling;
        public Periodicity pPeriodChoice;
        [XmlIgnore]
        public bool pPeriodChoiceSpecified;
        public int industry;
        [XmlIgnore]
        public bool industrySpecified;
        public int bbid;
        [XmlIgnore]
        public bool bbidSpecified;
        public int gaap;
        [XmlIgnore]
        public bool gaapSpecified;
        public int lang;
        [XmlIgnore]
        public bool langSpecified;
        public short coco;
        [XmlIgnore]
        public bool cocoSpecified;
        public GrowthOrAverage growthOrAverage;
    }

    /// <summary>A template's data for a security in the data-library form (columns, and rows of values).</summary>
    public class DlDataRequest
    {
        public TemplateType templateType;
        public string templateId;
        public string ticker;
        public string currency;
        public FilingStatusType filingStatus;
        public DlPeriodicity periodicity;
        public ClientIdentification clientIdentification;
        public int endDate;
        [XmlIgnore]
        public bool endDateSpecified;
        public int beginDate;
        [XmlIgnore]
        public bool beginDateSpecified;
        public int numPeriods;
        public ParentConsolidatedChoice pc;
        public CalendarTypeXSD calenderType;
        public bool cdp;
        public bool referenceItems;
        public PgeoRequestType? product;
        public PgeoRequestType? geographic;
    }

    public class GetSecurityInfoRequest
    {
        public string ticker;
        public string callerPWHO;
        public GetUserPreferences getUserPreferences;
        [XmlIgnore]
        public bool getUserPreferencesSpecified;
        public GetPeriods getPeriods;
        public bool getGuidance;
        public bool getRelativeIndices;
        public int lang;
        [XmlIgnore]
        public bool langSpecified;
        public ClientIdentification clientIdentification;
    }

    public class GetTemplatesRequest
    {
        public string mnemonic;
        public string ticker;
        public int coco;
        public int bbid;
        public int companyType;
        public int specialIndustryType;
        public GetTemplatesRequestType type;
        [XmlIgnore]
        public bool typeSpecified;
        public string searchTerm;
        public int lang;
        [XmlIgnore]
        public bool langSpecified;
        public int gaap;
        [XmlIgnore]
        public bool gaapSpecified;
        [XmlElement("expandNodeIds")]
        public string[] expandNodeIds;
        public ClientIdentification clientIdentification;
    }

    public class MetaDataRequestType
    {
        public string ticker;
        public ClientIdentification clientIdentification;
    }

    public class FieldDescriptionRequestType
    {
        public string ticker;
        public string fieldId;
        public ClientIdentification clientIdentification;
    }

    public class PeriodNotesRequestType
    {
        public string ticker;
        public short fperiod;
        public short fyear;
        public ClientIdentification clientIdentification;
    }

    public class GetSegSeedRequest
    {
        public int bbid;
        public string brandid;
        public ParentConsolidationLevel consolidationStatus;
        public string fperiod;
        public string fstatus;
        public short fyear;
        public string geoid;
        public int measureId;
        [XmlIgnore]
        public bool measureIdSpecified;
        public string naic;
        [XmlElement(DataType = "date")]
        public DateTime periodDate;
        [XmlIgnore]
        public bool periodDateSpecified;
        public string periodType;
        public int seqKey;
        public ClientIdentification clientIdentification;
    }

    public class SegTransparencyRequest
    {
        public string currency;
        public int gaap;
        [XmlIgnore]
        public bool gaapSpecified;
        public int lang;
        [XmlIgnore]
        public bool langSpecified;
        public int segSeed;
        public Unit unit;
        public ClientIdentification clientIdentification;
    }
}
