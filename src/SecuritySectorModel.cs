namespace Talrotro.OfficeTools.DataModel
{
    using System;
    using Talrotro.Util;
    using Talrotro.Util.Api.DataTypes;


    /// <summary>
    /// The model to support the Security Sectors abstraction
    /// </summary>
    public class SecuritySectorModel
    {
        #region >>> Security Sector <<<

        private MARKETSECTOR[] marketSectors;
        private readonly UpdatedValue<MARKETSECTOR> sector;

        /// <summary>
        /// Initializes new instance of the <c>SecuritySectorModel</c> class.
        /// By default, the standard Yellow Keys are in effect for the available sectors.
        /// Equity, Corporate, Government, Municipal, Index, Curncy
        /// </summary>
        public SecuritySectorModel(MARKETSECTOR sector)
        {
            // The starting list comes from the adapter, and the sector passed in is not checked
            // against it.
            marketSectors = YellowKeyListAdapter.AllStandard;
            this.sector = new UpdatedValue<MARKETSECTOR>(sector);
        }

        /// <summary>
        /// Notifies listener(s) that the selected sector has changed
        /// </summary>
        public event Action<MARKETSECTOR> SectorUpdated
        {
            add { sector.Updated += value; }
            remove { sector.Updated -= value; }
        }

        /// <summary>
        /// whether the <c>SelectedSector</c> property has been updated since the last call to
        /// this property
        /// </summary>
        public bool IsSectorUpdated
        {
            get { return sector.IsUpdated; }
        }

        /// <summary>
        /// alternative to respond to updates of <c>SelectedSector</c>
        /// </summary>
        /// <seealso cref="SectorUpdated"/>
        /// <seealso cref="IsSectorUpdated"/>
        public MARKETSECTOR SelectedSector
        {
            get { return sector.Data; }
            set
            {
                // A value outside the available sectors throws. The fallback sector offered to the
                // delegate is ignored here.
                CheckSelected(marketSectors, value,
                    (adjusted) => { throw new ArgumentOutOfRangeException(); });
                sector.Data = value;
            }
        }

        /// <summary>
        /// Accessor for or a list of sectors that are available in the user interface
        /// </summary>
        /// <remarks>
        /// Setting this property will enforce the restriction the the
        /// <c>SelectedSector</c> property is one of the member sectors in the
        /// <paramref name="marketSectors"/> property.
        /// </remarks>
        public MARKETSECTOR[] AvailableSectors
        {
            set
            {
                // The order matters: the current selection is checked against the new list before
                // that list replaces the old one. If the selection is missing, it moves to the new
                // list's first entry.
                CheckSelected(value, sector.Data,
                    (adjusted) => { sector.Data = adjusted; });
                marketSectors = value;
            }
            get { return marketSectors; }
        }

        /// <summary>
        /// Indicates whether the selected yellow key is one of the
        /// user interface available values
        /// </summary>
        public bool Contains(MARKETSECTOR sector)
        {
            // The parameter hides the field named sector, so this compares against the available
            // list only.
            return Array.Exists(marketSectors, test => sector == test);
        }

        /// <summary>
        /// helper function to enforce the constraint that selected sector values are valid
        /// </summary>
        /// <param name="adjust">
        /// a delegate to allow the user interface to adjust the remainder of its models
        /// in the event the selceted sector changes
        /// </param>
        private static void CheckSelected(MARKETSECTOR[] universe, MARKETSECTOR selected, Action<MARKETSECTOR> adjust)
        {
            if (Array.Exists(universe, test => selected == test))
            {
                return;
            }

            // This falls back to the first entry, so an empty universe throws
            // IndexOutOfRangeException here. A null universe makes Array.Exists throw
            // ArgumentNullException first.
            adjust.Invoke(universe[0]);
        }
        #endregion
    }
}
