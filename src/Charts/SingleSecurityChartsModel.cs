/*
 * Chart settings for one security: the security, field, data style and period, grouped under a
 * Settings category for property-grid display. Security and Field are marked read-only for that
 * display, and Field is shown and entered as its mnemonic string.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Talrotro.Util.Api.DataTypes;
using Talrotro.Util;

namespace Talrotro.OfficeTools.DataModel.Charts
{
    public class SingleSecurityChartsModel : ChartsModel
    {
        #region Members

        private DataStyle _dataStyle;
        private Period _period;
        /// <summary>
        /// ReadOnly affects only designers such as a property grid; code can still assign the
        /// property.
        /// </summary>
        [ReadOnly(true)]
        [Category("Settings")]
        public Security Security
        {
            get { return _security; }
            set { _security = value; }
        }
        private Security _security;

        /// <summary>
        /// FieldOptionsConverter shows the field as its Mnemonic and turns typed text into a new
        /// FakeField.
        /// </summary>
        [TypeConverter(typeof(FieldOptionsConverter))]
        [ReadOnly(true)]
        [Category("Settings")]
        public IField Field
        {
            get { return _field; }
            set { _field = value; }
        }
        private IField _field;

        [Category("Settings")]
        public DataStyle ChartDataStyle
        {
            get { return _dataStyle; }
            set { _dataStyle = value; }
        }
        [Category("Settings")]
        public Period ChartPeriod
        {
            get { return _period; }
            set { _period = value; }
        }

        #endregion

        #region PeriodEnum

        /// <summary>
        /// Distinct XML type name so this enum does not clash with other nested enums in the
        /// serialized form.
        /// </summary>
        [XmlType("SingleSecurityDataStyle")]
        public enum DataStyle
        {
            Bar,
            Candle,
            Line
        }

        /// <summary>
        /// Declaration order fixes the numeric values: Tick is 0, Daily 11 and LastYearDaily 23, so
        /// inserting or reordering members changes stored numbers while XML keeps the names.
        /// </summary>
        [XmlType("SingleSecurityPeriod")]
        public enum Period
        {
            Tick,
            OneMinute,
            TwoMinutes,
            FiveMinutes,
            TenMinutes,
            FifteenMinutes,
            ThirtyMinutes,
            SixtyMinutes,
            HundredTwentyMinutes,
            HundredEightyMinutes,
            TwoHundredFortyMinutes,
            Daily,
            Weekly,
            Monthly,
            Quarterly,
            Yearly,
            YearToDateDaily,
            DailyThreeMonths,
            DailySixMonths,
            DailyOneYear,
            WeeklyTwoYears,
            WeeklyFiveYears,
            MonthlyTenYears,
            LastYearDaily
        }

        #endregion
    }
}
