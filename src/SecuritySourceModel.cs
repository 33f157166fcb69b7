namespace Talrotro.OfficeTools.DataModel
{
    using System;
    using System.Collections.Generic;
    using Talrotro.OfficeTools.DataModel.Properties;
    using Talrotro.Util;
    using Talrotro.Util.Api.DataTypes;
    using Talrotro.Util.Collections;

    /// <summary>
    /// The model to support the Security Source abstractions
    /// </summary>
    public class SecuritySourceModel
    {
        /// <summary>
        /// Talrotro Bookmark Key
        /// </summary>
        public static readonly string[] BlissKeys = { "LP", "NW", "PORTFOLIO", "LIST", "EQS", "EMS" };

        /// <summary>
        /// Talrotro Bookmarks Entry
        /// </summary>
        public static KeyValue[] BookmarksList
        {
            // Each of these getters builds a fresh array, so callers may change the result without
            // affecting later reads.
            get { return new KeyValue[] { new KeyValue("BookmarksSecurityPickerControl", Resources.SourceTalrotroBoorkmarks) }; }
        }

        /// <summary>
        /// Equity Index Entry
        /// </summary>
        public static KeyValue[] EquityIndexList
        {
            get { return new KeyValue[] { new KeyValue("IndexSecurityPickerControl", Resources.SourceEquityIndices) }; }
        }

        /// <summary>
        /// Spreadsheet Entry
        /// </summary>
        public static KeyValue[] SpreadsheetList
        {
            get { return new KeyValue[] { new KeyValue("SecuritySourceRangePicker", Resources.SourceSpreadsheet) }; }
        }

        /// <summary>
        /// Bliss Query List
        /// </summary>
        public static KeyValue[] BlissList
        {
            get {
                // Keys are taken from BlissKeys by position, so reordering that array changes
                // which resource text pairs with each key.
                return new KeyValue[]
                {
                    new KeyValue(BlissKeys[0], Resources.BLISS_BLP),
                    new KeyValue(BlissKeys[1], Resources.BLISS_NW),
                    new KeyValue(BlissKeys[2], Resources.BLISS_PORTFOLIO),
                    new KeyValue(BlissKeys[3], Resources.BLISS_LIST),
                    new KeyValue(BlissKeys[4], Resources.BLISS_EQS),
                    new KeyValue(BlissKeys[5], Resources.BLISS_EMS)
                };
            }
        }

        #region >>> Sources <<<

        /// <summary>
        /// helper field to support source updates
        /// </summary>
        private UpdatedValue<string> source;

        /// <summary>
        /// Notifies listener(s) that the source has changed
        /// </summary>
        public event Action<string> SourceUpdated
        {
            add { source.Updated += value; }
            remove { source.Updated -= value; }
        }

        /// <summary>
        /// whether the <c>SelectedSource</c> property has been updated since the last call to
        /// this property
        /// </summary>
        public bool IsSourceUpdated
        {
            get { return source.IsUpdated; }
        }

        /// <summary>
        /// alternative to respond to updates of <c>SelectedSource</c>
        /// </summary>
        /// <seealso cref="SourceUpdated"/>
        /// <seealso cref="IsSourceUpdated"/>
        public string SelectedSource
        {
            get { return source.Data; }
            // The value is passed on unchecked; it need not appear in SecuritySourceList.
            set { source.Data = value; }
        }

        /// <summary>
        /// Security Source List, YB Keys are in SecuritySelectionQuery.KeyType
        /// </summary>
        public KeyValue[] SecuritySourceList
        {
            get
            {
                // Entries go in the order equity index, spreadsheet, then Bliss; bookmarks are
                // left out. With the current lists the length is 1 + 1 + 6 = 8.
                KeyValue[] combinedList = new KeyValue[EquityIndexList.Length + SpreadsheetList.Length + BlissList.Length];
                int index = 0;

                // Every list getter call allocates a new array, so one read of this property
                // builds several.
                EquityIndexList.CopyTo(combinedList, index);
                index += EquityIndexList.Length;

                SpreadsheetList.CopyTo(combinedList, index);
                index += SpreadsheetList.Length;

                BlissList.CopyTo(combinedList, index);

                return combinedList;
            }
        }

        #endregion

        /// <summary>
        /// Initializes new instance of the <c>SecuritySourceModel</c> class.
        /// </summary>
        public SecuritySourceModel(string source)
        {
            // A null source is passed on as given; nothing here substitutes a default.
            this.source = new UpdatedValue<string>(source);
        }
    }
}
