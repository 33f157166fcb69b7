/*
 * Builds an IField from nothing but a mnemonic, which is normalized when the object is
 * constructed. Description returns that mnemonic too. Market applicability is fixed to
 * ALL_EXCEPT_COMMODITIES, and the other properties are constant. Several methods throw when
 * called. Equality and hashing use the normalized mnemonic, compared ordinally.
 */
using System;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
	public class MnemonicOnlyField : IField, IComparable
	{
		private readonly string mnemonic;

		public MnemonicOnlyField( string mnemonic )
		{
			// Normalizing here means Mnemonic, Description, Equals and GetHashCode all see the
			// same form; for example, " px last " is stored as "PX_LAST".
			this.mnemonic = FixUpMnemonic( mnemonic );
		}

		#region IField Members
		public int ApiReferenceId
		{
			get { return 0; }
		}

		public string CategoryName
		{
			get { return string.Empty; }
		}

		public int DataType
		{
			get { return 0; }
		}

		public string Description
		{
			get { return this.mnemonic; }
		}

		public string ExtendedDescription
		{
			get { return string.Empty; }
		}

		public FieldFunctionalApplicablilityMask FunctionalApplicability
		{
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

		public bool IsMarketValid( FieldMarketApplicabilityMask market )
		{
			// True only for exactly that mask value, not for other values or masks that contain it
			// alongside other flags.
			return market == FieldMarketApplicabilityMask.ALL_EXCEPT_COMMODITIES;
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
			get { return FieldMarketApplicabilityMask.ALL_EXCEPT_COMMODITIES; }
		}

		public string Mnemonic
		{
			get { return this.mnemonic; }
		}

		public short[] GetCategoryIds()
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public string[] GetCategoryNames()
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public string[] GetObsoleteMnemonics()
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public IField[] GetOverrides()
		{
			// Returns null rather than an empty array, unlike FieldIdentityField.
			return null;
		}

		public int CompareTo( object obj )
		{
			throw new Exception( "The method or operation is not implemented." );
		}
		#endregion IField Members

		/// <summary>
		/// Null becomes "". Otherwise the method trims the outer whitespace, replaces each inner
		/// space character (but not tabs) with an underscore, and uppercases using the current
		/// culture. For example, " px  last" becomes "PX__LAST", with one underscore per space.
		/// </summary>
		public static string FixUpMnemonic( string mnemonic )
		{
			if (mnemonic == null)
			{
				return "";
			}

			return mnemonic.Trim().Replace( ' ', '_' ).ToUpper();
		}

		public override bool Equals( object obj )
		{
			IField field = obj as IField;

			// The ordinal comparison is case-sensitive, so this matches a FieldIdentityField or
			// FieldInfoField only if that field's mnemonic is already uppercase and underscored.
			return field != null && String.Equals( Mnemonic, field.Mnemonic, StringComparison.Ordinal );
		}

		public override int GetHashCode()
		{
			// Cannot throw, because FixUpMnemonic never returns null.
			return this.Mnemonic.GetHashCode();
		}
	}
}
