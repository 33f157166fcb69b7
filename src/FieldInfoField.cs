/*
 * Presents a FieldsSearchResponseInfo search result as an IField. Text members read from its
 * Identity. The data type, the bulk flag and the data-source flags come from its Attributes, and
 * any of these return 0 or false when Attributes or its flag array is null. GetOverrides turns the
 * attribute override list into FieldIdentityField instances once and caches the array. Equality
 * and hashing go by Mnemonic, compared ordinally.
 */
using Talrotro.Api.FieldsProxy;
using Talrotro.Util.Api.DataTypes;
using System;
using System.Collections.Generic;
using Talrotro.Util;

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// EAC field wrapper for FieldsService FieldInfo data
    /// </summary>
    public class FieldInfoField : IField, IComparable
    {
        /// <summary>
        /// Attributes may be null and is checked wherever it is read. Identity is not checked, so
        /// Description, Mnemonic and GetObsoleteMnemonics throw when it is null.
        /// </summary>
        private FieldsSearchResponseInfo _fieldInfo;
        
        /// <summary>
        /// Default constructor for FieldInfoField
        /// </summary>
        /// <param name="fieldInfo">FieldsService FieldInfo</param>
        public FieldInfoField(FieldsSearchResponseInfo fieldInfo)
        {
            this._fieldInfo = fieldInfo;
        }
        #region IField methods

        #region IField property members
        public int ApiReferenceId
        {
            get { return 0; }
        }

        public string CategoryName
        {
            get { return ""; }
        }

        public int DataType
        {
            // Returns the CalcrtType enum as its int value, or 0 when Attributes is missing.
            get { return (this._fieldInfo.Attributes==null)? 0 : (int) this._fieldInfo.Attributes.CalcrtType; }
        }

        public string Description
        {
            get { return this._fieldInfo.Identity.Definition; }
        }

        public string ExtendedDescription
        {
            // Reads from the search result itself, not from Identity as Description does.
            get { return this._fieldInfo.ExtendedDescription; }
        }
        private void SetFunctionalApplicability()
        {
        }
        public FieldFunctionalApplicablilityMask FunctionalApplicability
        {
            // Returns the same fixed mask value for every field, without reading Attributes.
            get { return (FieldFunctionalApplicablilityMask)4; }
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
            // True only when the calculation type is BULKD. Any other type, or missing Attributes,
            // gives false.
            get { return (this._fieldInfo.Attributes==null)? false : this._fieldInfo.Attributes.CalcrtType == CalcrtType.BULKD; }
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
            get {
                // This tests for ApiDatasource.RealTime, the same test IsRealTime uses, so the two
                // properties always return the same value.
                return (this._fieldInfo.Attributes == null || this._fieldInfo.Attributes.ApiDatasourceFlags == null)
                    ? false : Array.Exists(this._fieldInfo.Attributes.ApiDatasourceFlags, apiDataSource => apiDataSource == ApiDatasource.RealTime);
            }
        }

        public bool IsHistorical
        {
            get {
                // Array.Exists scans the flag array for one matching entry. For example, flags
                // {Static, Historical} make IsHistorical and IsStatic true, and IsIntraday and
                // IsRealTime false.
                return (this._fieldInfo.Attributes == null || this._fieldInfo.Attributes.ApiDatasourceFlags == null)
                    ? false : Array.Exists(this._fieldInfo.Attributes.ApiDatasourceFlags, apiDataSource => apiDataSource == ApiDatasource.Historical);
            }
        }

        public bool IsIntraday
        {
            get
            {
                return (this._fieldInfo.Attributes == null || this._fieldInfo.Attributes.ApiDatasourceFlags == null)
                    ? false : Array.Exists(this._fieldInfo.Attributes.ApiDatasourceFlags, apiDataSource => apiDataSource == ApiDatasource.Intraday);
            }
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
            get {
                return (this._fieldInfo.Attributes == null || this._fieldInfo.Attributes.ApiDatasourceFlags == null)
                    ? false : Array.Exists(this._fieldInfo.Attributes.ApiDatasourceFlags, apiDataSource => apiDataSource == ApiDatasource.RealTime);
            }
        }

        public bool IsStatic
        {
            get {
                return (this._fieldInfo.Attributes == null || this._fieldInfo.Attributes.ApiDatasourceFlags == null)
                    ? false : Array.Exists(this._fieldInfo.Attributes.ApiDatasourceFlags, apiDataSource => apiDataSource == ApiDatasource.Static);
            }
        }

        public FieldMarketApplicabilityMask MarketApplicability
        {
            get { return (FieldMarketApplicabilityMask)0; }
        }

        public string Mnemonic
        {
            get
            {
                // Uses the same precedence as FieldIdentityField: a non-null RequestedMnemonic is
                // preferred over Mnemonic.
                if (this._fieldInfo.Identity.RequestedMnemonic == null)
                { 
                    return this._fieldInfo.Identity.Mnemonic;
                }
                else
                {
                    return this._fieldInfo.Identity.RequestedMnemonic;
                }
            }
        }
        #endregion IField property members

        #region IField method members

        public short[] GetCategoryIds()
        {
            return new short[1]; //one for testing
        }

        public string[] GetCategoryNames()
        {
            return new string[1]; //one for testing
        }

        public string[] GetObsoleteMnemonics()
        {
            return _fieldInfo.Identity.obsoleteMnemonics;
        }

        /// <summary>
        /// Holds the override array after the first successful build; it stays null until then.
        /// </summary>
        private IField[] _overrides;
        public IField[] GetOverrides()
        {
            if (this._overrides == null)
            {
                List<IField> overrides = new List<IField>();
                // When any link in the chain is missing, the method returns null, not an empty
                // array. Nothing is cached in that case, so each later call repeats the null
                // checks.
                if (this._fieldInfo.Attributes == null || this._fieldInfo.Attributes.OverrideInfo == null
                    || this._fieldInfo.Attributes.OverrideInfo.CanBeOverriddenBy == null)
                {
                    return this._overrides;
                }
                foreach (FieldOverride overriding in this._fieldInfo.Attributes.OverrideInfo.CanBeOverriddenBy)
                {
                    // Each overriding entry is wrapped by its FieldId, and the source order is
                    // kept.
                    overrides.Add(new FieldIdentityField(overriding.FieldId));
                }
                // Later calls return this same array instance, so a change a caller makes to it is
                // seen by every other caller.
                this._overrides = overrides.ToArray();
            }
            return this._overrides;
        }

        public bool IsMarketValid(FieldMarketApplicabilityMask market)
        {
            // Every market value is reported as valid.
            return true;
        }

        #endregion IField method members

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

            // The comparison is ordinal and case-sensitive, against any IField implementation.
            return field != null && String.Equals(this.Mnemonic, field.Mnemonic, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            // Consistent with Equals because both rely only on Mnemonic.
            return this.Mnemonic.GetHashCode();
        }
    }
}
