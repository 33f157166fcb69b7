/*
 * Chart settings for a seasonality chart: a period and a number of years, stored as given with no
 * range checks.
 */
using System.Xml.Serialization;

namespace Talrotro.OfficeTools.DataModel.Charts
{
    public class SeasonalityModel : ChartsModel
    {
        /// <summary>
        /// Gives this nested Period its own XML type name, apart from the other models' Period
        /// enums.
        /// </summary>
        [XmlType("SeasonalityPeriod")]
        public enum Period
        {
            Daily,
            Weekly,
            Monthly,
            Quarterly,
            Yearly
        }

        public Period ChartPeriod
        {
            get { return _period; }
            set { _period = value; }
        }
        Period _period;

        public int NumberOfYears
        {
          get { return _numberOfYears; }
          set { _numberOfYears = value; }
        }
        int _numberOfYears;


    }
}
