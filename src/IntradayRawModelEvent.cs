/*
 * Extends IntradayRawModel with a list of selected intraday event types and a fixed set of event
 * fields keyed by name. The selected list starts empty, and each change to it is passed on to the
 * model's OnChanged, so listeners on the model hear about edits to the selection. The events are
 * ten shared IField objects, created once when the class is first used, each carrying a mnemonic.
 * EventStringMapping looks them up by that mnemonic.
 */
using System;
using System.Collections.Generic;

using Talrotro.OfficeTools.DataModel;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
    public class IntradayRawModelEvent : IntradayRawModel
    {
        #region Constructor
        public IntradayRawModelEvent()
        {
            // The list is built over an empty array and subscribed to before the constructor
            // returns, so every later change is forwarded.
            this._selectedEvents = new FieldList(new IField[] { });
            this._selectedEvents.Changed += new EventHandler(_selectedEvents_Changed);
        }
        #endregion

        private FieldList _selectedEvents;

        /// <summary>
        /// Every read returns the same FieldList instance; callers edit it in place rather than
        /// replacing it.
        /// </summary>
        public FieldList SelectedEvents
        {
            get { return _selectedEvents; }
        }

        /// <summary>
        /// Forwards the original event arguments with the list, not this model, as sender.
        /// </summary>
        private void _selectedEvents_Changed(object sender, EventArgs e)
        {
            this.OnChanged(sender, e);
        }


        #region EventFields
        /// <summary>
        /// Field type that holds a single mnemonic string, so the event names can travel through
        /// code typed on IField.
        /// </summary>
        private class EventField : IField, IComparable
        {
            private readonly string mnemonic;

            /// <summary>
            /// Stores the mnemonic unchanged; the static instances below pass in the STR_
            /// constants.
            /// </summary>
            public EventField(string mnemonic)
            {
                this.mnemonic = mnemonic;
            }

            #region Ignore
            public int ApiReferenceId
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public string CategoryName
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public int DataType
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public string Description
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public string ExtendedDescription
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public FieldFunctionalApplicablilityMask FunctionalApplicability
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public short[] GetCategoryIds()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public string[] GetCategoryNames()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public string[] GetObsoleteMnemonics()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public IField[] GetOverrides()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public bool IsBidAskOnlyFiltered
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public bool IsTalrotroVWAP
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public bool IsBulkData
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public bool IsConditionCode
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public bool IsCustomVWAP
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public bool IsGreek
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public bool IsHeader
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public bool IsHistorical
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public bool IsIntraday
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public bool IsMarketDefinedVWAP
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public bool IsMarketDepth
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public bool IsMarketValid(FieldMarketApplicabilityMask market)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public bool IsObsolete
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public bool IsRealTime
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public bool IsStatic
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            public FieldMarketApplicabilityMask MarketApplicability
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }
            #endregion

            /// <summary>
            /// For each static instance, this value equals that instance's key in
            /// EventStringMapping.
            /// </summary>
            public string Mnemonic
            {
                get { return mnemonic; }
            }

            public int CompareTo(object obj)
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        #endregion


        #region Static definition
        /// <summary>
        /// Mnemonic strings shared by the field instances and the dictionary keys, so each key
        /// matches its field's Mnemonic exactly.
        /// </summary>
        private static readonly string STR_ASK = "ASK";
        private static readonly string STR_BEST_ASK = "BEST_ASK";
        private static readonly string STR_ASK_YIELD = "ASK_YIELD";
        private static readonly string STR_BID = "BID";
        private static readonly string STR_BEST_BID = "BEST_BID";
        private static readonly string STR_BID_YIELD = "BID_YIELD";
        private static readonly string STR_TRADE = "TRADE";
        private static readonly string STR_AT_TRADE = "AT_TRADE";
        private static readonly string STR_MID = "MID";
        private static readonly string STR_SETTLE = "SETTLE";

        /// <summary>
        /// Single shared instances: each dictionary lookup returns one of these same objects, so
        /// comparing by reference works.
        /// </summary>
        public static readonly IField ASK = new EventField(STR_ASK);
        public static readonly IField BEST_ASK = new EventField(STR_BEST_ASK);
        public static readonly IField ASK_YIELD = new EventField(STR_ASK_YIELD);
        public static readonly IField BID = new EventField(STR_BID);
        public static readonly IField BEST_BID = new EventField(STR_BEST_BID);
        public static readonly IField BID_YIELD = new EventField(STR_BID_YIELD);
        public static readonly IField TRADE = new EventField(STR_TRADE);
        public static readonly IField AT_TRADE = new EventField(STR_AT_TRADE);
        public static readonly IField MID = new EventField(STR_MID);
        public static readonly IField SETTLE = new EventField(STR_SETTLE);

        /// <summary>
        /// Public and writable, and filled by the static constructor with ten entries. Keys use the
        /// default case-sensitive string comparison, so lookups need the upper-case mnemonic.
        /// </summary>
        public static Dictionary<string, IField> EventStringMapping;

        /// <summary>
        /// Static field initializers run in textual order before this body, so the strings and
        /// field objects already exist when they are added. Add throws on a duplicate key, which
        /// would surface as a TypeInitializationException the first time the class is used.
        /// </summary>
        static IntradayRawModelEvent()
        {
            IntradayRawModelEvent.EventStringMapping = new Dictionary<string, IField>();
            IntradayRawModelEvent.EventStringMapping.Add(IntradayRawModelEvent.STR_ASK, IntradayRawModelEvent.ASK);
            IntradayRawModelEvent.EventStringMapping.Add(IntradayRawModelEvent.STR_BEST_ASK, IntradayRawModelEvent.BEST_ASK);
            IntradayRawModelEvent.EventStringMapping.Add(IntradayRawModelEvent.STR_ASK_YIELD, IntradayRawModelEvent.ASK_YIELD);
            IntradayRawModelEvent.EventStringMapping.Add(IntradayRawModelEvent.STR_BID, IntradayRawModelEvent.BID);
            IntradayRawModelEvent.EventStringMapping.Add(IntradayRawModelEvent.STR_BEST_BID, IntradayRawModelEvent.BEST_BID);
            IntradayRawModelEvent.EventStringMapping.Add(IntradayRawModelEvent.STR_BID_YIELD, IntradayRawModelEvent.BID_YIELD);
            IntradayRawModelEvent.EventStringMapping.Add(IntradayRawModelEvent.STR_TRADE, IntradayRawModelEvent.TRADE);
            IntradayRawModelEvent.EventStringMapping.Add(IntradayRawModelEvent.STR_AT_TRADE, IntradayRawModelEvent.AT_TRADE);
            IntradayRawModelEvent.EventStringMapping.Add(IntradayRawModelEvent.STR_MID, IntradayRawModelEvent.MID);
            IntradayRawModelEvent.EventStringMapping.Add(IntradayRawModelEvent.STR_SETTLE, IntradayRawModelEvent.SETTLE);
        }
        #endregion

    }
}
