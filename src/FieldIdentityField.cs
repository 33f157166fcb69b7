/*
 * Presents a FieldIdentity as an IField. Only Description, Mnemonic and GetObsoleteMnemonics read
 * from the identity, and the other members return fixed zero, empty or false values.
 * FieldInfoField.GetOverrides builds instances of this class to stand for overriding fields.
 * Equality and hashing depend only on Mnemonic, compared ordinally, so two instances wrapping
 * different identities are equal when their mnemonics match.
 */
using Talrotro.Api.FieldsProxy;
using Talrotro.Util.Api.DataTypes;
using System;
using Talrotro.Util;

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// Dummy field created from FieldIdentity objects
    /// </summary>
    public class FieldIdentityField : IField, IComparable
    {
        /// <summary>
        /// Not checked for null, so members that read the identity throw NullReferenceException
        /// when it is null.
        /// </summary>
        FieldIdentity _fieldIdentity;

        #region constructor
        /// <summary>
        /// Creates a Dummy field from the FieldIdentity
        /// </summary>
        public FieldIdentityField(FieldIdentity fieldIdentity)
        {
            this._fieldIdentity = fieldIdentity;
        }
        #endregion constructor

        #region IField methods

        #region IField property members

        public int ApiReferenceId
        {
            // Returns 0 for every instance, whatever identity is wrapped.
            get { return 0; }
        }

        public string CategoryName
        {
            get { return String.Empty; }
        }

        public int DataType
        {
            get { return 0; }
        }

        public string Description
        {
            get { return _fieldIdentity.Definition; }
        }

        public string ExtendedDescription
        {
            get { return String.Empty; }
        }

        public FieldFunctionalApplicablilityMask FunctionalApplicability
        {
            // The cast of 0 gives a mask with no flags set.
            get { return (FieldFunctionalApplicablilityMask)0; }
        }

        public bool IsBidAskOnlyFiltered
        {
            get { return false; }
        }

        public bool IsTalrotroVWAP
        {
            get { return false; }
        }

        public bool IsBulkData
        {
            get { return false; }
        }

        public bool IsConditionCode
        {
            get { return false; }
        }

        public bool IsCustomVWAP
        {
            get { return false; }
        }

        public bool IsGreek
        {
            get { return false; }
        }

        public bool IsHeader
        {
            get { return false; }
        }

        public bool IsHistorical
        {
            get { return false; }
        }

        public bool IsIntraday
        {
            get { return false; }
        }

        public bool IsMarketDefinedVWAP
        {
            get { return false; }
        }

        public bool IsMarketDepth
        {
            get { return false; }
        }

        public bool IsObsolete
        {
            get { return false; }
        }

        public bool IsRealTime
        {
            get { return false; }
        }

        public bool IsStatic
        {
            get { return false; }
        }

        public FieldMarketApplicabilityMask MarketApplicability
        {
            get { return (FieldMarketApplicabilityMask)0; }
        }

        public string Mnemonic
        {
            get 
            {
                // A non-null RequestedMnemonic wins, even an empty one. For example,
                // RequestedMnemonic "ABC" with Mnemonic "XYZ" yields "ABC", and Mnemonic is used
                // only when RequestedMnemonic is null.
                if (this._fieldIdentity.RequestedMnemonic == null)
                { 
                    return this._fieldIdentity.Mnemonic;
                }
                else
                {
                    return this._fieldIdentity.RequestedMnemonic;
                }
            }
        }
        #endregion IField property members

        #region IField method members

        public short[] GetCategoryIds()
        {
            return new short[0];
        }

        public string[] GetCategoryNames()
        {
            return new string[0];
        }

        public string[] GetObsoleteMnemonics()
        {
            // Returns whatever the identity holds, which may be null.
            return _fieldIdentity.obsoleteMnemonics;
        }

        public IField[] GetOverrides()
        {
            return new IField[] { };
        }

        public bool IsMarketValid(FieldMarketApplicabilityMask market)
        {
            // Accepts every market value, matching the empty MarketApplicability mask in no way;
            // the answer is always true.
            return true;
        }

        #endregion IField member methods

        #region IComparable member method

        public int CompareTo(object obj)
        {
            throw new NotImplementedException();
        }

        #endregion IComparable member method

        #endregion IField methods

        public override bool Equals(object obj)
        {
            IField field = obj as IField;

            // The comparison is case-sensitive and accepts any IField implementation. A
            // MnemonicOnlyField with the same mnemonic compares equal, but "px_last" and "PX_LAST"
            // do not.
            return field != null && String.Equals(this.Mnemonic, field.Mnemonic, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            // Matches Equals by hashing the same Mnemonic value. It throws NullReferenceException
            // when both RequestedMnemonic and Mnemonic are null.
            return this.Mnemonic.GetHashCode();
        }
    }
}
