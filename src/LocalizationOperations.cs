namespace Talrotro.OfficeTools.DataModel
{
    using System;
    using System.Resources;
    using Talrotro.Util;
    using Talrotro.OfficeTools.DataModel.Properties;

    /// <summary>
    /// This class extracts onlinehelpfile at runtime
    /// </summary>
    public class LocalizationOperations
    {
        /// <summary>
        /// Method to extract the App_WhatsNew.rtf. This file is extracted after each release and depending on the language it is rendered in our UI.  
        /// </summary>
        /// <param name="key">Resource key</param>
        /// <param name="cultureName">culture name</param>
        /// <returns>Returns the HelpFile resource</returns>
        public static object GetLocalizedString(string key, string cultureName)
        {            
            // The culture is set before any resource is read, so the value returned below comes
            // from cultureName. Resources.Culture is static, so later reads elsewhere also use
            // this culture.
            LanguageUtil.SetUiLanguage(cultureName, (cultureInfo) => Resources.Culture = cultureInfo, true);

            // Upper-casing makes key matching case-insensitive. A null key throws before any
            // lookup. An unknown key throws ArgumentOutOfRangeException, but only after the
            // culture has already been changed.
            switch (key.ToUpperInvariant())
            {
                case "CUSTOMIZE_BB_FUNC":
                    return Resources.CUSTOMIZE_BB_FUNC;
                case "HELPFILE":
                    return Resources.HelpFile;
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Method to extract the App_WhatsNew.rtf. This file is extracted after each release.
        /// </summary>
        /// <returns>Returns the HelpFile resource</returns>
        public static string HelpFileName
        {
            get
            {
                // Read with whatever culture was last assigned to Resources.Culture.
                return Resources.OnlineHelpFile;
            }
        }
    }
}
