/*
 * Builds an IFieldsServiceProxy from configuration. A flag chooses between two configuration sets,
 * and the service name, timeout, version and router are read from the chosen set, with built-in
 * defaults for each. The result is wrapped in a FieldsServiceProxyBasv. All of this happens inside
 * the scope returned by AppSettingsWrapper.Set(null), which is disposed once the proxy is built.
 */
using System;
using Talrotro.OfficeTools.DataModel.Basv;
using Talrotro.Api.FieldsProxy;
using System.Collections.Specialized;
using Talrotro.Util;
using System.Diagnostics;

namespace Talrotro.OfficeTools.DataModel
{
    public static class FieldServiceProxyFactory
    {
        /// <summary>
        /// Uses the standard, non-wizard configuration.
        /// </summary>
        public static IFieldsServiceProxy GetFieldsServiceProxy()
        {
            return GetFieldsServiceProxy(false);
        }
        
        public static IFieldsServiceProxy GetFieldsServiceProxy(bool isTsapiWizard)
        {
            using (AppSettingsWrapper.Set(null))
            {
                NameValueCollection config = null;
                if (isTsapiWizard)
                {
                    config = FieldServiceConfig.GetTsFieldsServiceProxyConfiguration();
                }
                else
                {
                    config = FieldServiceConfig.GetFieldsServiceProxyConfiguration();
                }

                int requestTimeout;
                IServiceInformation serviceInformation = GetServiceInformation(config, out requestTimeout);

                return new FieldsServiceProxyBasv(serviceInformation, requestTimeout);
            }
        }

        /// <summary>
        /// Defaults are service xlfpsvc, version 1.3, the Node router and a 15 * 1000 timeout. Each
        /// setting replaces its default only when present and parseable: a timeout of "abc" keeps
        /// 15000, while "30000" is used.
        /// </summary>
        static private IServiceInformation GetServiceInformation(NameValueCollection config, out int requestTimeout)
        {
            requestTimeout = 15 * 1000;

            string serviceName = "xlfpsvc";
            byte majorVersion = 0x1;
            byte minorVersion = 0x3;
            BASRouterType router = BASRouterType.Node;
            try
            {
                string value = string.Empty;
                int timeout;
                byte version;
                // A null config throws here. The catch logs it, and every default is kept.
                value = config.Get("FieldsServiceProxyBASServiceName");
                if (value != null)
                {
                    serviceName = value;
                }

                value = config.Get("FieldsServiceProxyRequestTimeout");
                if (value != null && int.TryParse(value, out timeout))
                {
                    requestTimeout = timeout;
                }
                
                value = config.Get("FieldsServiceProxyBASServiceVersionMajor");
                // byte.TryParse rejects values outside 0 to 255, so a version such as 300 keeps
                // its default.
                if (value != null && byte.TryParse(value, out version))
                {
                    majorVersion = version;
                }

                value = config.Get("FieldsServiceProxyBASServiceVersionMinor");
                if (value != null && byte.TryParse(value, out version))
                {
                    minorVersion = version;
                }

                value = config.Get("FieldsServiceProxyBASRouter");
                if (value != null)
                {
                    // Router names match without regard to case. An unknown name throws and is
                    // logged, and the router stays Node; settings read before it keep their new
                    // values.
                    router = (BASRouterType)Enum.Parse(typeof(BASRouterType), value, true);
                }
            }
            catch (Exception ex)
            {
                // The error is only logged, so a proxy is still built from whatever values were
                // read.
                LoggerFacade.SafeWrite(TraceLevel.Error, "Failed to read data from the configuration file", ex);
            }

            return new ServiceInformation(router, serviceName, majorVersion, minorVersion);
        }
    }
}
