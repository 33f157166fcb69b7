namespace Talrotro.OfficeTools.DataModel.Charts
{
    using System.ComponentModel;
    using System.Xml.Serialization;
    using Talrotro.Util.Api.DataTypes;

    /// <summary>Encapsulates the charting data style and period.</summary>
    public class MultiSecurityNoSpreadRatioChartsModel : ChartsModel, IMultiSecurityDefinitionItemsModel
    {
        /// <summary>Specifies a set of styles for charting data.</summary>
        [System.Xml.Serialization.XmlTypeAttribute("MultiSecurityNoSpreadRatioDataStyle")]
        public enum DataStyle
        {
            /// <summary>Data is represented visually as a line.</summary>
            Line,

            /// <summary>Data is represented visually as a bar.</summary>
            Bar,

            /// <summary>Data is represented visually as a candle stick (open/close).</summary>
            Candle,

            /// <summary>Data is represented visually as a band.</summary>
            Band
        }

        /// <summary>Specifies the periodicities which can be applied when charting data. End of day, intraday
        /// intervals and tick data are supported.</summary>
        [System.Xml.Serialization.XmlTypeAttribute("MultiSecurityNoSpreadRatioPeriod")]
        public enum Period
        {
            /// <summary>End of day, per day period.</summary>
            Daily = 1,

            /// <summary>End of day, per week period.</summary>
            Weekly,

            /// <summary>End of day, per month period.</summary>
            Monthly,

            /// <summary>End of day, per quarter period.</summary>
            Quarterly,

            /// <summary>End of day, per year period.</summary>
            Yearly,

            /// <summary>End of day, per half year period.</summary>
            SemiAnnually,

            /// <summary>Intraday, one minute period interval.</summary>
            OneMinute,

            /// <summary>Intraday, three minute period interval.</summary>
            ThreeMinutes,

            /// <summary>Intraday, five minute period interval.</summary>
            FiveMinutes,

            /// <summary>Intraday, ten minute period interval.</summary>
            TenMinutes,

            /// <summary>Intraday, fifteen minute period interval.</summary>
            FifteenMinutes,

            /// <summary>Intraday, thirty minute period interval.</summary>
            ThirtyMinutes,

            /// <summary>Intraday, sexty minute period interval.</summary>
            SixtyMinutes,

            /// <summary>Intraday, one hundred twenty minute period interval.</summary>
            HundredTwentyMinutes,

            /// <summary>Intraday, one hundred eighty minute period interval.</summary>
            HundredEightyMinutes,

            /// <summary>Intraday, two hundred forty minute period interval.</summary>
            TwoHundredFortyMinutes,

            /// <summary>Intraday, tick .</summary>
            Tick
        }

        /// <summary>
        /// The default is Bar, not default(DataStyle), which is Line. The XmlType names on the
        /// nested enums set the names they serialize under, so renaming them changes the XML.
        /// </summary>
        private DataStyle _dataStyle = DataStyle.Bar;

        /// <summary>
        /// Period has no member with value 0 (Daily is 1), so the field is set explicitly; an unset
        /// Period would hold 0, which matches no named period.
        /// </summary>
        private Period _period = Period.Daily;

        /// <summary>
        /// Created once with no setter, so callers always share this one collection instance.
        /// </summary>
        private MultiSecurityDefinitionItems _multiSecurityDefinitionItems = new MultiSecurityDefinitionItems();

        /// <summary>
        /// Gets the multi security definition items.
        /// </summary>
        /// <value>The multi security definition items.</value>
        public MultiSecurityDefinitionItems MultiSecurityDefinitionItems
        {
            get
            {
                return this._multiSecurityDefinitionItems;
            }
        }

        /// <summary>
        /// Gets the number of security and fields in the items list.
        /// </summary>
        /// <returns>The security line count.</returns>
        public int GetSecurityLinesCount()
        {
            // Counts one line per field per item, not per security: items with 3 and 1 fields give
            // 4, and an item with no fields adds nothing.
            int securityLinesCount = 0;
            foreach (MultiSecurityDefinitionItem multiSecurityDefinitionItem in this.MultiSecurityDefinitionItems)
            {
                securityLinesCount += multiSecurityDefinitionItem.Fields.Count;
            }

            return securityLinesCount;
        }

        /// <summary>Gets or sets the DataStyle used to initialize a chart when inserting.</summary>
        /// <value>The chart data style.</value>
        [Category("Settings")]
        public DataStyle ChartDataStyle
        {
            get
            {
                return this._dataStyle;
            }

            set
            {
                // No range check: an int cast to DataStyle outside the named members is stored as
                // is.
                this._dataStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets the periodicity used to initialize a chart when inserting .
        /// </summary>
        /// <value>The chart period.</value>
        [Category("Settings")]
        public Period ChartPeriod
        {
            get
            {
                return this._period;
            }

            set
            {
                // Also unchecked, including 0, which matches no named period.
                this._period = value;
            }
        }
    }
}
