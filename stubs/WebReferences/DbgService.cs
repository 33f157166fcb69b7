// Stand-in for the data model's DbgService web reference: the SOAP client of the DBG template service and its template list types.
using System;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Talrotro.OfficeTools.DataModel.DbgService
{
    [WebServiceBinding(Name = "ServiceSoap", Namespace = Service.Namespace)]
    public class Service : SoapHttpClientProtocol
    {
        public const string Namespace = "http://tempuri.org/";

        public Service()
        {
            Url = "http://127.0.0.1:8290/webservices/faweb/DbgServices/Service.asmx";
        }

        /// <summary>The text of the service's template list file <paramref name="fileName"/>.</summary>
        [SoapDocumentMethod(Namespace + "GetDbgTemplates", RequestNamespace = Namespace, ResponseNamespace = Namespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetDbgTemplates(string fileName)
        {
            return (string)Invoke("GetDbgTemplates", new object[] { fileName })[0];
        }
    }

    [XmlRoot("DBGTemplates")]
    public class DBGTemplates
    {
        [XmlElement("Template")]
        public Template[] Template;
    }

    public class Template
    {
        public string author;
        public int authorUUID;
        public DateTime date;
        public string description;
        [XmlArrayItem("Keyword")]
        public string[] Keywords;
        [XmlArrayItem("Path")]
        public TPath[] Markets;
        public string name;
        public string title;
        public TemplateType type;
        public string url;
        public string urlBitmap;
        public string version;
        [XmlArrayItem("Player")]
        public string[] Players;
        [XmlArrayItem("ModelType")]
        public ModelType[] ModelTypes;
        public string progid;
    }

    /// <summary>A category path: the main category, then its sub-category.</summary>
    public class TPath
    {
        [XmlElement("F")]
        public string[] F;
    }

    public enum TemplateType
    {
        xls,
        doc,
        htm,
        dat
    }

    public enum ModelType
    {
        BBGR
    }

    public class TemplateLibrary
    {
        public TemplateLibraryReferences References;
        [XmlArrayItem("Template")]
        public Template[] DBGTemplates;
    }

    public class TemplateLibraryReferences
    {
        [XmlElement("R")]
        public TemplateLibraryReferencesR[] R;
    }

    /// <summary>A display text: the id the templates use, and its text.</summary>
    public class TemplateLibraryReferencesR
    {
        [XmlAttribute]
        public string id;
        [XmlText]
        public string text;
    }
}
