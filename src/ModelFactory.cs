namespace Talrotro.OfficeTools.DataModel
{
    using Talrotro.Util;
    using Talrotro.Util.Api.DataTypes;

    /// <summary>
    /// Utility to build models as appropriate based on registry settings.
    /// </summary>
    public static class ModelFactory
    {
        /// <summary>
        /// Creates a security type model appropriate supplied arguments and
        /// based on registry settings.
        /// </summary>
        /// <param name="considerRemembering">
        /// whether or not to consider registry settings for remember settings
        /// </param>
        public static SecurityTypeModel CreateSecurityTypeModel(bool considerRemembering)
        {
            ISetting<MARKETSECTOR> sector = RegistrySettings.InitMarketSector;
            ISetting<QUALIFIER> qualifier = RegistrySettings.DefaultQualifier;

            // Default Source, not used currently.
            ISetting<string> source = RegistrySettings.DefaultSource;
            // The stored sector is passed straight to the model and is not checked against the
            // available sectors. That check only happens when SelectedSector is set later.
            SecurityTypeModel model =
                new SecurityTypeModel(sector.Value, qualifier.Value);

            // Without remembering, updates stay in the model and no handlers touch the registry
            // settings.
            if (considerRemembering)
            {
                ISetting<bool> remember = RegistrySettings.RememberSecuritySettings;

                // Each handler gets both the remember flag and the setting it targets, so one flag
                // governs sector and qualifier alike.
                model.SectorUpdated +=
                    SettingUtil<MARKETSECTOR>.Remember(remember, sector);
                model.QualifierUpdated +=
                    SettingUtil<QUALIFIER>.Remember(remember, qualifier);
            }
            
            return model;
        }

        /// <summary>
        ///  Creates a security source model appropriate supplied arguments and
        /// based on registry settings.
        /// </summary>
        /// <param name="considerRemembering">
        /// whether or not to consider registry settings for remember settings
        /// </param>
        public static SecuritySourceModel CreateSecuritySourceModel(bool considerRemembering)
        {
            ISetting<string> source = RegistrySettings.DefaultSource;
            SecuritySourceModel model = new SecuritySourceModel(source.Value);

            if (considerRemembering)
            {
                ISetting<bool> remember = RegistrySettings.RememberSecuritySettings;

                // This uses the same remember flag as the security type model, so one registry
                // switch covers sources too.
                model.SourceUpdated +=
                    SettingUtil<string>.Remember(remember, source);
            }

            return model;
        }
    }
}
