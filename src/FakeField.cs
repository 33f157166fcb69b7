/*
 * A minimal IField implementation that carries only a mnemonic and a settable bulk-data flag.
 * Every other IField member, and CompareTo, throws System.Exception. ValueField returns one shared
 * instance named Value.
 */
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
    public class FakeField : IField
    {
        /// <summary>
        /// The only identifying data. It is fixed at construction and returned by Mnemonic.
        /// </summary>
        private readonly string mnemonic;
        /// <summary>
        /// Shared by every caller of ValueField. Because IsBulkData is settable, changing it on
        /// this object changes it for all of them.
        /// </summary>
        private static IField VALUE_FIELD = new FakeField("Value");
        /// <summary>
        /// Starts false and is the only mutable state.
        /// </summary>
        private bool isBulkData;
        /// <summary>
        /// The mnemonic is not checked; null is stored and later returned unchanged.
        /// </summary>
        public FakeField(string mnemonic)
        {
            this.mnemonic = mnemonic;
            this.isBulkData = false;
        }

        /// <summary>
        /// Returns the same object on each call rather than a new one.
        /// </summary>
        public static IField ValueField()
        {
            return VALUE_FIELD;
        }


        #region IField Members

        /// <summary>
        /// Throws System.Exception rather than NotImplementedException, so a handler catching only
        /// the latter will not catch it. Every throwing member below behaves the same way.
        /// </summary>
        public int ApiReferenceId
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public string CategoryName
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public int DataType
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public string Description
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public string ExtendedDescription
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public FieldFunctionalApplicablilityMask FunctionalApplicability
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// The methods throw too, so code that reads category ids, names, obsolete mnemonics or
        /// overrides cannot run against this type.
        /// </summary>
        public short[] GetCategoryIds()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public string[] GetCategoryNames()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public string[] GetObsoleteMnemonics()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public IField[] GetOverrides()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public bool IsBidAskOnlyFiltered
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public bool IsTalrotroVWAP
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// The only settable member. The value belongs to the instance.
        /// </summary>
        public bool IsBulkData
        {
            get { return this.isBulkData; }
            set { this.isBulkData = value; }
        }

        public bool IsConditionCode
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public bool IsCustomVWAP
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public bool IsGreek
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public bool IsHeader
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public bool IsHistorical
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public bool IsIntraday
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public bool IsMarketDefinedVWAP
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public bool IsMarketDepth
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Market checks throw as well, whatever the mask.
        /// </summary>
        public bool IsMarketValid(FieldMarketApplicabilityMask market)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public bool IsObsolete
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public bool IsRealTime
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public bool IsStatic
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        public FieldMarketApplicabilityMask MarketApplicability
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Returns the constructor's string, which is Value for the shared instance.
        /// </summary>
        public string Mnemonic
        {
            get { return this.mnemonic; }
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Comparison throws too, so sorting these objects with their default comparison fails.
        /// </summary>
        public int CompareTo(object obj)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
