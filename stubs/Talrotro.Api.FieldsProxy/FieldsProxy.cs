// Stand-in for the fields service's generated request and response types (Talrotro.Api.FieldsProxy), sent as XML.
using System.Xml.Serialization;

namespace Talrotro.Api.FieldsProxy
{
    /// <summary>A request to the fields service: one category search, fields search or field lookup.</summary>
    public class FieldsServiceDesktopRequest
    {
        [XmlElement("CategorySearch", typeof(CategorySearchSpecification))]
        [XmlElement("FieldsSearch", typeof(FieldsSearchSpecification))]
        [XmlElement("FieldLookup", typeof(FieldLookupSpecification))]
        public object Item { get; set; }
    }

    /// <summary>The fields of one category; the answer also lists the categories there are.</summary>
    public class CategorySearchSpecification
    {
        public string Category { get; set; }
    }

    /// <summary>The fields whose mnemonic or description holds the text.</summary>
    public class FieldsSearchSpecification
    {
        public string SearchText { get; set; }
    }

    /// <summary>The fields with these mnemonics.</summary>
    public class FieldLookupSpecification
    {
        [XmlElement("Mnemonic")]
        public string[] Mnemonics { get; set; }
    }

    /// <summary>What the fields service found: the fields and, for a category search, the categories.</summary>
    public class FieldsServiceDesktopResponse
    {
        [XmlElement("Field")]
        public FieldsSearchResponseInfo[] Fields { get; set; }

        [XmlElement("Category")]
        public string[] Categories { get; set; }
    }

    public class FieldsSearchResponseInfo
    {
        public FieldIdentity Identity { get; set; }

        public string ExtendedDescription { get; set; }

        public FieldAttributes Attributes { get; set; }
    }

    /// <summary>A field's mnemonic and definition; RequestedMnemonic is the mnemonic asked for when it differs.</summary>
    public class FieldIdentity
    {
        public string Mnemonic { get; set; }

        public string RequestedMnemonic { get; set; }

        public string Definition { get; set; }

        [XmlElement("obsoleteMnemonic")]
        public string[] obsoleteMnemonics { get; set; }
    }

    public class FieldAttributes
    {
        public CalcrtType CalcrtType { get; set; }

        [XmlElement("ApiDatasource")]
        public ApiDatasource[] ApiDatasourceFlags { get; set; }

        public OverrideInfo OverrideInfo { get; set; }
    }

    public class OverrideInfo
    {
        [XmlElement("CanBeOverriddenBy")]
        public FieldOverride[] CanBeOverriddenBy { get; set; }
    }

    public class FieldOverride
    {
        public FieldIdentity FieldId { get; set; }
    }

    /// <summary>A field's data type; BULKD is bulk data (a table of values).</summary>
    public enum CalcrtType
    {
        STRING,
        REAL,
        INTEGER,
        DATE,
        BOOLEAN,
        BULKD
    }

    /// <summary>Where the API serves a field from.</summary>
    public enum ApiDatasource
    {
        RealTime,
        Historical,
        Intraday,
        Static
    }
}
