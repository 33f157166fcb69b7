/*
 * Fetches a template list as XML from a web service, deserializes it and fills a
 * DbgTemplateHeirarchy with templates and their category links. RequestTemplates builds the
 * service URL from an optional host and a port factory, picks a culture-specific file name, calls
 * the service, then passes the deserialized result to PopulateHeirarchy. Unlike the factory's
 * version, PopulateHeirarchy here creates no category nodes: they must already exist in
 * model.Categories, or the lookup fails and is only logged.
 */
using System;
using System.Xml;
using System.Net;
using System.Globalization;
using Talrotro.SCIF;
using Talrotro.OfficeTools.DataModel.DbgService;
using System.IO;
using System.Xml.Serialization;
using NLog;

namespace Talrotro.OfficeTools.DataModel
{
    [Obsolete("See remarks on RequestTemplate() and PopulateHierarchy() methods")]
    public class DbgTemplateListRequestor
    {
        private static readonly Logger LOGGER = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// A new instance is created on each RequestTemplates call; it is kept in a field so the
        /// catch blocks can log its URL.
        /// </summary>
        private Service dbgService;
        /// <summary>
        /// Set through the write-only HostIP property. When it is null or empty, the loopback
        /// address is used.
        /// </summary>
        private string _hostIP;
        /// <summary>
        /// The service and the closing call below share this group name, so only this group's
        /// connections are closed.
        /// </summary>
        private const string CONNECTION_GROUP = "DbgServices";

        /// <summary>
        /// This method is deprecated due to a web service depenendcy.
        /// See Talrotro.OfficeTools.DocumentTemplateTool.Accessors.ITemplateInventoryAccessor
        /// </summary>
        /// <param name="model"></param>
        /// <param name="uiCulture"></param>
        [Obsolete("See Talrotro.OfficeTools.DocumentTemplateTool.Accessors.ITemplateInventoryAccessor")]
        public void RequestTemplates(DbgTemplateHeirarchy model, CultureInfo uiCulture)
        {
            string result = "";
            dbgService = new Service();
            dbgService.ConnectionGroupName = CONNECTION_GROUP;
            try
            {
                if (!String.IsNullOrEmpty(_hostIP))
                {
                    dbgService.Url = "http://" + _hostIP + "/webservices/faweb/DbgServices/Service.asmx";
                }
                else 
                {
                    dbgService.Url = "http://127.0.0.1:8290/webservices/faweb/DbgServices/Service.asmx";
                }

                // Swaps port 8290 for the port from SCPortFactory. Replace works on the whole URL
                // text, so a host value without that port is left unchanged.
                dbgService.Url = dbgService.Url.Replace("8290", SCPortFactory.Factory().Value.ToString());

                // English UI cultures use the base file and other cultures add their name: de-DE
                // gives DbgTemplates2_de-DE.xml, while en-GB gives DbgTemplates2.xml.
                string cultureSpecific = uiCulture.TwoLetterISOLanguageName == "en" ? "" : "_" + uiCulture.Name;
                string fileName = string.Format("DbgTemplates2{0}.xml", cultureSpecific);

                result = dbgService.GetDbgTemplates(fileName);

                // closes all connections thus forcing the connection to reopen
                ServicePointManager.FindServicePoint(new Uri(dbgService.Url)).CloseConnectionGroup(CONNECTION_GROUP);

            }
            catch (WebException ex)
            {
                LOGGER.ErrorException("DBG Template request web exception while requesting " + dbgService.Url, ex);
                // Web failures are logged with the URL and rethrown wrapped in
                // TemplateRequestException, so callers handle a single exception type.
                throw new TemplateRequestException("DBG Template request web exception", ex);
            }
            catch (Exception ex2)
            {
                LOGGER.ErrorException("CatchAll exception while requesting " + dbgService.Url, ex2);
                // Any other failure is also wrapped, with its message prefixed by CatchAll:.
                throw new TemplateRequestException("CatchAll:" + ex2.Message, ex2);
            }
            
            // Parsing runs outside the try, so malformed XML or a null result surfaces as the
            // reader's or serializer's own exception rather than TemplateRequestException.
            StringReader tr = new StringReader(result);

            XmlSerializer serializer = new XmlSerializer(typeof(DBGTemplates));
            XmlReader reader = XmlReader.Create(tr);
            DBGTemplates templates = serializer.Deserialize(reader) as DBGTemplates;

            PopulateHeirarchy(templates, model);
        }

        public string HostIP
        {
            set { _hostIP = value; }
        }

        [Obsolete("See Talrotro.OfficeTools.DataModel.TemplateHierarchyFactory")]
        public void PopulateHeirarchy(DBGTemplates templates, DbgTemplateHeirarchy model)
        {
            // The array is sized to the source count in advance. Each template is stored before
            // its fields are copied, so a template whose copy throws still occupies its slot,
            // partly filled.
            model.Templates = new DbgTemplate[templates.Template.Length];

            int arrayIndex = 0;

            // Build Templates
            foreach (Template  t in templates.Template)
            {
                DbgTemplate template = new DbgTemplate();
                try
                {
                    model.Templates[arrayIndex] = template;
                    // Records the slot, and the counter advances even if a later field copy fails.
                    template.arrayIndex = arrayIndex++;
                    template.author = t.author;
                    template.authorUUID = t.authorUUID;
                    template.date = t.date;
                    template.description = t.description;
                    // A missing keyword list becomes an empty array rather than null.
                    int keywordLength = t.Keywords == null ? 0 : t.Keywords.Length;
                    template.keywords = new string[keywordLength];
                    if (t.Keywords != null)
                    {
                        Array.Copy(t.Keywords,template.keywords,keywordLength);
                    }
                    // A null Markets array throws here and is logged. If no path has fields,
                    // categories stays null and the loop below sees an empty array.
                    CopyCategories(t.Markets, ref template.categories);
                    template.name = t.name;
                    template.title = t.title;
                    // Converts the service's type to DbgTemplateType by name. A name that
                    // DbgTemplateType lacks throws and is logged, leaving every later field unset.
                    template.type = (DbgTemplateType)Enum.Parse(typeof(DbgTemplateType), t.type.ToString());
                    template.url = t.url;
                    template.urlBitmap = t.urlBitmap;
                    template.version = t.version;
                    template.players = t.Players;
                    template.modelTypes = t.ModelTypes;
                    // Keys are trimmed and upper-cased, so " Foo " and "FOO" collide. A duplicate
                    // or null name throws and is logged, and the template then stays in the array
                    // but not in the lookup.
                    model.TemplatesByName.Add(template.name.Trim().ToUpper(), template);
                }
                catch(Exception ex)
                {
                    LOGGER.ErrorException("Template data error. ", ex);
                }
                // Runs even after a failed copy, filing the template under whatever categories
                // were set.
                foreach (Category cat in template.categories ?? new Category[0])
                {
                    try
                    {
                        if (String.IsNullOrEmpty(cat.sub))
                        {
                            // Plain indexing requires the main node, and for a sub category its
                            // child too, to exist already. A missing node throws
                            // KeyNotFoundException, which is logged and skips only that category.
                            model.Categories[cat.main].Templates.Add(template);
                        }
                        else
                        {
                            model.Categories[cat.main].SubCategories[cat.sub].Templates.Add(template);
                        }
                    }
                    catch (Exception ex)
                    {
                        LOGGER.ErrorException("Template category error. ", ex);
                    }
                }
            }
        }


        /// <summary>
        /// Turns each path's field list into one Category. The first field becomes main, and any
        /// later fields overwrite sub in turn, so the last one wins: fields Equity, Europe, UK give
        /// main Equity and sub UK. The array is created at the first field found and sized to the
        /// number of paths.
        /// </summary>
        private void CopyCategories(TPath[] src, ref Category[] dst)  
        {
            for (int i = 0; i < src.Length; i++)
            {
                for (int j = 0; j < src[i].F.Length; j++)
                {
                    if (dst == null)
                    {
                        dst = new Category[src.Length];
                    }
                    if (j == 0)
                    {
                        dst[i].main = src[i].F[j];
                    }
                    else
                    {
                        dst[i].sub = src[i].F[j];
                    }
                }
            }
        }
    }
}
