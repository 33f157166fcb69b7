namespace Talrotro.OfficeTools.DataModel.Charts
{
    using System.ComponentModel;
    using Talrotro.Util.Api.DataTypes;

    /// <summary>
    /// Charts model class
    /// </summary>
    public class ChartsModel : IChartsModel
    {
        /// <summary>
        /// All settings start at their defaults: strings null and flags false.
        /// </summary>
        public ChartsModel()
        {
        }

        /// <summary>
        /// The setter accepts any value, including null or a name already used by another chart.
        /// </summary>
        private string _chartName;
        /// <summary>
        /// Gets or sets the unique name of the chart that will be shown in the studio.
        /// </summary>
        /// <value>The name of the chart.</value>
        [Category("Settings")]
        public string ChartName
        {
            get
            {
                return _chartName;
            }
            set
            {
                _chartName = value;
            }
        }

        private bool _normalize;
        /// <summary>
        /// Gets or sets a value indicating whether the chart data should be normalized.
        /// </summary>
        /// <value><c>true</c> if normalize; otherwise, <c>false</c>.</value>
        [Category("Settings")]
        public bool Normalize
        {
            get
            {
                return _normalize;
            }
            set
            {
                _normalize = value;
            }
        }

        /// <summary>
        /// ReadOnly(true) and Category only affect how a PropertyGrid shows the property. The
        /// setter stays public, so code can still change the value.
        /// </summary>
        private bool _persistToG;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is persist to g.
        /// </summary>
        /// <value><c>true</c> if persist to g; otherwise, <c>false</c>.</value>
        [ReadOnly(true)]
        [Category("Settings")]
        public bool PersistToG
        {
            get
            {
                return _persistToG;
            }
            set
            {
                _persistToG = value;
            }
        }

        /// <summary>
        /// Read-only only in the property grid; code can assign it. The range text is stored as
        /// given, without parsing.
        /// </summary>
        private string _securityLinkedCellRange;
        /// <summary>
        /// Gets the security linked cell range.
        /// </summary>
        /// <value>The security linked cell range.</value>
        [ReadOnly(true)]
        [Category("Settings")]
        public string SecurityLinkedCellRange
        {
            get
            {
                return _securityLinkedCellRange;
            }
            set
            {
                _securityLinkedCellRange = value;
            }
        }


        /// <summary>
        /// Same rule as the security range: read-only in the grid, settable from code, and stored
        /// unparsed.
        /// </summary>
        private string _fieldLinkedCellRange;
        /// <summary>
        /// Gets the field linked cell range.
        /// </summary>
        /// <value>The field linked cell range.</value>
        [ReadOnly(true)]
        [Category("Settings")]
        public string FieldLinkedCellRange
        {
            get
            {
                return _fieldLinkedCellRange;
            }
            set
            {
                _fieldLinkedCellRange = value;
            }
        }
      
    }

}
