using System;

namespace Talrotro.OfficeTools.DataModel.Basv
{
   /// <summary>
    /// Responsible for creating url string from BASRouterType.
    /// </summary>
    public class BasvUrlBuilder
    {
        // BBcomm port is 10799 and is used for all of the services.
        // If BBcomm is not running, HTTPS should be used.
        // Standard Terminal Function:
        //      BBcomm (default) - http://{0}.{1}:10799
        //      IPC/XCAL Fallback - https://{0}.{1}:30127

        #region Private Data Members

        private const string HTTPS_FORMAT = "https://{0}.{1}:30127";
        private const string URL_FORMAT = "http://{0}.{1}:10799";

        public const string DEV_URL_PREFIX = "devbasv";
        public const string ALPHA_URL_PREFIX = "alphabasv";
        public const string BETA_URL_PREFIX = "betabasv";
        public const string OLD_PROD_URL_PREFIX = "basv-terminal";  
        public const string PROD_URL_PREFIX = "prodbasv";

        /// <summary>
        /// All three domains hold the same value, so environments differ only by prefix.
        /// </summary>
        public const string DEV_DOMAIN = "router.service.example";
        public const string ALPHA_DOMAIN = "router.service.example";
        public const string BETA_PROD_DOMAIN = "router.service.example";


        #endregion

        /// <summary>
        /// Create the url string from BASRouterType.
        /// </summary>
        /// <param name="basRouter">The router type to build the url for.</param>
        public static string GetURL(BASRouterType basRouter)
        {
            // The registry flag is read on every call, so a change applies from the next call on.
            bool isOldUrlSetByRegistry = Talrotro.Util.ApiRegistrySettings.IsDisabledForNewBasvUrl;

            switch (basRouter)
            {
                case BASRouterType.Dev:
                    return String.Format(URL_FORMAT, DEV_URL_PREFIX, DEV_DOMAIN);
                case BASRouterType.Alpha:
                    return String.Format(URL_FORMAT, ALPHA_URL_PREFIX, ALPHA_DOMAIN);
                case BASRouterType.Beta:
                    return String.Format(URL_FORMAT, BETA_URL_PREFIX, BETA_PROD_DOMAIN);
                // Node and any unlisted value fall through to production, where the registry flag
                // picks the older prefix.
                case BASRouterType.Node:
                default:
                    // If we have registry set, use previous basv domain address: basv-terminal
                    // Otherwise, prodbasv
                    if (isOldUrlSetByRegistry == true)
                    {
                        return String.Format(URL_FORMAT, OLD_PROD_URL_PREFIX, BETA_PROD_DOMAIN);
                    }
                    else
                    {
                        return String.Format(URL_FORMAT, PROD_URL_PREFIX, BETA_PROD_DOMAIN);      
                    }
             }

        }
    }
}
