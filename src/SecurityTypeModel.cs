namespace Talrotro.OfficeTools.DataModel
{
    using System;
    using Talrotro.Util;
    using Talrotro.Util.Api.DataTypes;

    /// <summary>
    /// the model to support the Security Type abstraction
    /// </summary>
    public class SecurityTypeModel : SecuritySectorModel
    {
        #region >>> QUALIFIER <<<

        /// <summary>
        /// a helper field to support notification of qualifier changes
        /// </summary>
        private UpdatedValue<QUALIFIER> qualifier;

        /// <summary>
        /// Notifies listener(s) that the selected qualifier has changed
        /// </summary>
        public event Action<QUALIFIER> QualifierUpdated
        {
            add { qualifier.Updated += value; }
            remove { qualifier.Updated -= value; }
        }

        /// <summary>
        /// whether the <c>SelectedQualifier</c> property has been updated since the last call to
        /// this property
        /// </summary>
        public bool IsQualifierUpdated
        {
            get { return qualifier.IsUpdated; }
        }

        /// <summary>
        /// alternative to respond to updates of <c>SelectedQualifier</c>
        /// </summary>
        /// <seealso cref="QualifierUpdated"/>
        /// <seealso cref="IsQualifierUpdated"/>
        public QUALIFIER SelectedQualifier
        {
            get { return qualifier.Data; }
            // Unlike SelectedSector, no check is made here; any qualifier value is accepted.
            set { qualifier.Data = value; }
        }
        /// <summary>
        /// One list per model, created with it and never replaced, so TickerTypes always returns
        /// this same instance.
        /// </summary>
        readonly TickerTypeList _masterList = new TickerTypeList();
        public TickerTypeList TickerTypes { get { return _masterList; } }
        #endregion

        /// <summary>
        /// Initializes new instance of the <c>SecurityTypeModel</c> class.
        ///
        /// The user calls can query for the list of valid sectors for the supplied
        /// <paramref name="sector"/> and, if <paramref name="sector"/> has been
        /// chosen in error (like <c>MARKETSECTOR.None</c>), they can use
        /// the new sector value to utilize this class.
        /// </summary>
        /// <seealso cref="YellowKeyListAdapter"/>
        public SecurityTypeModel(MARKETSECTOR sector, QUALIFIER qualifier) : base(sector)
        {
            // The base constructor runs first and sets up the available sectors and the selected
            // sector. Only then is the qualifier stored.
            this.qualifier = new UpdatedValue<QUALIFIER>(qualifier);
        }
    }
}
