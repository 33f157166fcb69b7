// Stand-in for the fundamentals service's (eqfdmsrv) generated response types: the envelope and the responses the data model reads.
using System.Xml.Serialization;

namespace eqfdmsrv
{
    /// <summary>The response envelope: one response, its element name given by its type.</summary>
    public class Response
    {
        [XmlElement("DataResponse", typeof(DataResponseType))]
        [XmlElement("DlDataResponse", typeof(DlDataResponse))]
        [XmlElement("ErrorInfoResponse", typeof(ErrorInfoResponse))]
        [XmlElement("GetSecurityInfoResponse", typeof(GetSecurityInfoResponse))]
        [XmlElement("GetSegSeedResponse", typeof(GetSegSeedResponse))]
        [XmlElement("GetTemplatesResponse", typeof(GetTemplatesResponse))]
        [XmlElement("GetTransparencyResponse", typeof(GetTransparencyResponse))]
        [XmlElement("GetTransparencyResponseV2", typeof(GetTransparencyResponseV2))]
        [XmlElement("MetaDataResponse", typeof(MetaDataResponseType))]
        [XmlElement("ResponseGenResponse", typeof(ResponseGenResponse))]
        [XmlElement("TransparencyDataResponse", typeof(TransparencyDataResponse))]
        public object Item;
    }

    /// <summary>The service's answer when it cannot serve a request: a code above 0 and a message.</summary>
    public class ErrorInfoResponse
    {
        public int ErrorCode;
        public string ErrorMessage;
    }

    /// <summary>A text answer (a field description or period notes).</summary>
    public class ResponseGenResponse
    {
        public string responseHeader;
    }

    /// <summary>A template's data: the period columns and a row per line of the template.</summary>
    public class DataResponseType
    {
        [XmlElement("columns")]
        public string[] columns;

        [XmlElement("dataRows")]
        public DataRowType[] dataRows;
    }

    public class DataRowType
    {
        public string fieldId;
        public string label;

        [XmlElement("values")]
        public string[] values;
    }

    /// <summary>A template's data in the data-library form: columns latest first, and a row per field.</summary>
    public class DlDataResponse
    {
        [XmlElement("columns")]
        public string[] columns;

        [XmlElement("rows")]
        public DlDataRow[] rows;
    }

    public class DlDataRow
    {
        public DlDataField field;
    }

    public class DlDataField
    {
        public string id;
        public string label;

        [XmlElement("values")]
        public string[] values;
    }

    public class GetSecurityInfoResponse
    {
        public ParentConsolidatedChoice userPcChoice;
        [XmlIgnore]
        public bool userPcChoiceSpecified;
        public ParentConsolidatedIndicator marketConvention;
        public int consolidatedCoco;
        public int parentCoco;
        public int fundamentalBbid;
        public int specialIndustryType;
        public int userPrefGaap;
        public int companyType;
    }

    public class GetTemplatesResponse
    {
        [XmlElement("templates")]
        public Templates[] templates;
    }

    /// <summary>The templates under one label.</summary>
    public class Templates
    {
        public int label;

        [XmlElement("templateList")]
        public TemplateListItem[] templateList;
    }

    public class TemplateListItem
    {
        public int id;
        public string labelText;
        public string mnemonic;
    }

    /// <summary>The templates the service knows.</summary>
    public class MetaDataResponseType
    {
        [XmlElement("templates")]
        public MetaDataTemplate[] templates;
    }

    public class MetaDataTemplate
    {
        public int templateId;
        public string templateName;
    }

    public class GetSegSeedResponse
    {
        public int seed;
    }

    public class TransparencyDataResponse
    {
        public TransparencyData transparencyData;
    }

    public class TransparencyData
    {
        public bool transparency;
        public string fieldId;
        public int segSequenceNumber;
        public string fieldLabel;
        public double value;
        public string ardXmlId;
        public string sourceDocId;
        public string curr;
        public Unit units;
    }
}
