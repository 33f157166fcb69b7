/*
 * Chart settings for a spread or ratio chart of two securities: a period choice and a definition
 * item list whose instance is fixed while its contents change.
 */
using Talrotro.OfficeTools.DataModel.Basv;
using System.Xml.Serialization;

namespace Talrotro.OfficeTools.DataModel.Charts
{
    public class TwoSecuritySpreadRatioModel : ChartsModel, IMultiSecurityDefinitionItemsModel
    {
        #region Periods

        /// <summary>
        /// Its own XML type name keeps this Period apart from the other models' nested Period
        /// enums.
        /// </summary>
        [XmlType("TwoSecuritySpreadRatioPeriod")]
        public enum Period
        {
            Tick,
            Daily,
            Weekly,
            Monthly,
            Quarterly,
            Yearly
        }

        #endregion

        #region Members

        public Period ChartPeriod
        {
            get { return _period; }
            set { _period = value; }
        }
        Period _period;

        /// <summary>
        /// Getter only; the list is created with the model and callers edit it in place.
        /// </summary>
        public MultiSecurityDefinitionItems MultiSecurityDefinitionItems
        {
            get { return _multiSecurityDefinitionItems; }
        }
        MultiSecurityDefinitionItems _multiSecurityDefinitionItems = new MultiSecurityDefinitionItems();

        #endregion
    }
}
