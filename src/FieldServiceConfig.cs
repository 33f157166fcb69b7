/*
 * Reads three named custom configuration sections. Each section is parsed by
 * FieldServiceConfigHandler into a NameValueCollection built from its "add" elements. Each static
 * getter casts the section object to the handler and returns its Config, so a section missing from
 * the configuration file gives null from GetSection and then a NullReferenceException.
 */
using System.Configuration;
using System.Collections.Specialized;
using System.Xml;
namespace Talrotro.OfficeTools.DataModel
{
    public class FieldServiceConfig
    {
        /// <summary>
        /// Get the configuration options for the Fields Service Proxy
        /// </summary>
        public static NameValueCollection GetFieldsServiceProxyConfiguration()
        {
            return ((FieldServiceConfigHandler)ConfigurationManager.GetSection("FieldsServiceProxyConfiguration")).Config;
        }
        /// <summary>
        /// Get the configuration options for the TSField.dll proxy
        /// </summary>
        public static NameValueCollection GetTsFieldsServiceProxyConfiguration()
        {
            return ((FieldServiceConfigHandler)ConfigurationManager.GetSection("TSFieldsServiceProxyConfiguration")).Config;
        }
        public static NameValueCollection GetFavoriteFieldsServiceProxyConfiguration()
        {
            return ((FieldServiceConfigHandler)ConfigurationManager.GetSection("FavoriteFieldsServiceProxyConfiguration")).Config;
        }
    }

    /// <summary>
    /// Summary description for FieldServiceConfigHandler.
    /// </summary>
    public class FieldServiceConfigHandler : IConfigurationSectionHandler
    {
        private NameValueCollection config;

        #region IConfigurationSectionHandler Members

        /// <summary>
        /// Builds a new collection on each call and returns the handler itself rather than the
        /// collection. That is why the getters cast to this type before reading Config.
        /// </summary>
        public object Create(object parent, object configContext, XmlNode section)
        {
            config = new NameValueCollection();

            // Only direct child "add" elements are read; children with other names are ignored.
            XmlNodeList addNodes = section.SelectNodes("add");
            string key = "";
            string val = "";
            foreach (XmlNode addNode in addNodes)
            {
                // A missing "key" or "value" attribute makes GetNamedItem return null and the
                // Value read throw.
                key = addNode.Attributes.GetNamedItem("key").Value;
                val = addNode.Attributes.GetNamedItem("value").Value;
                // NameValueCollection.Add appends rather than replaces, so a key listed twice with
                // "a" and "b" reads back as "a,b".
                config.Add(key, val);
            }
            return this;
        }

        #region Accessors
        public NameValueCollection Config
        {
            get
            {
                return config;
            }
        }
        #endregion
        #endregion
    }
}
