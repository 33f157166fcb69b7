// Stand-in for the terminal's local DBG template web service: SOAP GetDbgTemplates(fileName) answers the text of that
// file from the data folder, and a SOAP fault when there is no such file.
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Talrotro.StandIn
{
    public class DbgTemplateService : IStandInService
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "http://tempuri.org/";

        private string dataDirectory;

        public void Register(StandInServer server)
        {
            dataDirectory = server.DataDirectory;
            server.Register("/webservices/faweb/DbgServices/Service.asmx", Handle);
        }

        private StandInResponse Handle(StandInRequest request)
        {
            string fileName = XDocument.Load(new MemoryStream(request.Body)).Descendants(Service + "fileName").Single().Value;
            string path = Path.Combine(dataDirectory, fileName);
            if (!File.Exists(path))
            {
                return Envelope(500, new XElement(Soap + "Fault",
                    new XElement("faultcode", "soap:Server"),
                    new XElement("faultstring", "No template list " + fileName),
                    new XElement("detail")));
            }
            return Envelope(200, new XElement(Service + "GetDbgTemplatesResponse",
                new XElement(Service + "GetDbgTemplatesResult", File.ReadAllText(path))));
        }

        private static StandInResponse Envelope(int status, XElement content)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", content));
            return new StandInResponse(status, "text/xml; charset=utf-8", envelope.ToString(SaveOptions.DisableFormatting));
        }
    }
}
