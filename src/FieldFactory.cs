/*
 * Supplies field factories from the metadata service, using a timeout read from the
 * "MetadataService" app setting, or 60000 when that setting is absent. GetFieldFactoryUnion wraps
 * the service factory so that mnemonic lookups the service cannot resolve, and that match "Value"
 * ignoring case, return one shared FakeField. Every other wrapper member forwards to the service
 * factory unchanged.
 */
using System;
using Talrotro.Util;
using Talrotro.Util.Api.DataTypes;
using NLog;
using System.Configuration;
using System.Text;

namespace Talrotro.OfficeTools.DataModel
{
	/// <summary>
	/// Summary description for FieldFactory.
	/// </summary>
	public class FieldFactory
	{
		#region class attributes
		/// <summary>
		/// One shared instance serves as both the ValueField result and the lookup fallback, so
		/// callers get the same reference each time.
		/// </summary>
		private static IField VALUE_FIELD = new FakeField("Value");
		#endregion class attributes

		public static IFieldFactory GetFieldFactory()
		{
			using( AppSettingsWrapper.Set( null ) )
			{
				// get meatadataservice timeout from App.Config file
				int timeout = 60000;
				string msTimeout = ConfigurationManager.AppSettings["MetadataService"];
				if (msTimeout != null)
				{
					// A non-numeric setting makes Convert.ToInt32 throw FormatException; for
					// example, "30000" gives a 30000 timeout.
					timeout = Convert.ToInt32( msTimeout );
				}
				return MetadataServiceFactory.Service.GetFieldFactory( timeout );
			}
		}

		public static IFieldFactory GetFieldFactoryUnion()
		{
			return new FieldFactoryUnion( GetFieldFactory() );
		}

		public static IField ValueField()
		{
			return VALUE_FIELD;
		}

		#region class FieldFactoryUnion
		private class FieldFactoryUnion : IFieldFactory
		{
			private readonly IFieldFactory underlying;

			public FieldFactoryUnion( IFieldFactory underlying )
			{
				this.underlying = underlying;
			}

			public int ActiveFieldCount
			{
				get { return this.underlying.ActiveFieldCount; }
			}

			public IField GetActiveField( int apiReferenceId )
			{
				return this.underlying.GetActiveField( apiReferenceId );
			}

			public IField GetField( string mnemonic )
			{
                IField field = this.underlying.GetField(mnemonic);
                // The fallback applies only when the service returns null. The comparison ignores
                // case, so "value" and "VALUE" both resolve to VALUE_FIELD, while a field the
                // service knows by that name takes precedence.
                if (field == null && String.Compare(mnemonic, VALUE_FIELD.Mnemonic, true) == 0)
                {
                    field = VALUE_FIELD;
                }
                return field;
			}

			public void PreloadActiveFields( int[] apiReferenceIds )
			{
				this.underlying.PreloadActiveFields( apiReferenceIds );
			}

			public void PreloadFields( string[] mnemonics )
			{
				this.underlying.PreloadFields( mnemonics );
			}

			public Encoding TextEncoding
			{
				get { return this.underlying.TextEncoding; }
			}

			public int TotalFieldCount
			{
				get { return this.underlying.TotalFieldCount; }
			}

			public string Version
			{
				get { return this.underlying.Version; }
			}

			public IField this[int apiReferenceId]
			{
				get { return this.underlying[apiReferenceId]; }
			}

			public IField this[string mnemonic]
			{
				get
                {
                    // The string indexer uses the same fallback rule as GetField, so both lookup
                    // paths agree.
                    IField field = this.underlying[mnemonic];
                    if (field == null && String.Compare(mnemonic, VALUE_FIELD.Mnemonic, true) == 0)
                    {
                        field = VALUE_FIELD;
                    }
                    return field;
                }
			}
		}
		#endregion class FieldFactoryUnion
	}
}
