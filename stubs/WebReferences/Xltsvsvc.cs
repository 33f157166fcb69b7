// Stand-in for the data model's Xltsvsvc web reference: the template library's metadata, localized, with its label references.
using System.Xml.Serialization;

namespace Talrotro.OfficeTools.DataModel.Xltsvsvc
{
    public class localizedTemplateMetadata_t
    {
        [XmlElement("templateMetadata")]
        public templateMetadata_t[] templateMetadata;
        [XmlElement("assetClassLabel")]
        public labelReference_t[] assetClassLabels;
        [XmlElement("roleLabel")]
        public labelReference_t[] roleLabels;
    }

    /// <summary>One template; the label strings list label ids, separated by commas.</summary>
    public class templateMetadata_t
    {
        public string ASSET_CLASSES_LABELS_STRING;
        public string AOI_LABEL_STRING;
        public string ROLE_LABEL_STRING;
        public string date;
        public string description;
        public string name;
        public string title;
        public string bundleName;
        public string bundleVersion;
        public string progid;
        [XmlElement("keywords")]
        public string[] keywords;
        public int imageid;
        public int version;
    }

    /// <summary>A label id and its text in the library's language.</summary>
    public class labelReference_t
    {
        public string id;
        public string text;
    }
}
