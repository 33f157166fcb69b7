namespace Talrotro.OfficeTools.DataModel
{
    using Talrotro.Util.Api.DataTypes;

    /// <summary>
    /// This class represents a cell in the Security Type column of the market sector view.
    /// </summary>
    public class YellowKey
    {
        #region Public Properties

        /// <summary>
        /// Gets the market sector related to this instance
        /// </summary>
        public MARKETSECTOR MarketSector
        {
            get
            {
                // The value is set only in the constructor, so a YellowKey never changes sector
                // after creation.
                return this._marketSector;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <c>YellowKey</c> class based on the
        /// provided <paramref name="marketSector"/>.
        /// </summary>
        /// <param name="marketSector">
        /// Initial value for the <c>MarketSector</c> field
        /// </param>
        public YellowKey(MARKETSECTOR marketSector)
        {
            _marketSector = marketSector;
        }

        /// <summary>
        /// <c>Override</c> the base to return our MarketSector Name.
        /// </summary>
        public override string ToString()
        {
            // The display text comes from the adapter rather than the enum name, so views show the
            // adapter's label for the sector.
            return YellowKeyListAdapter.ToString(MarketSector);
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// Stores the value of the <c>MarketSector</c> property as a field.
        /// </summary>
        private MARKETSECTOR _marketSector;

        #endregion
    }
}
