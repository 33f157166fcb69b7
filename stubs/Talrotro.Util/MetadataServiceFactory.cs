// Stand-in for the terminal's field metadata service (MetadataServiceFactory): the fields listed in FieldMetadata.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Talrotro.Api.FieldsProxy;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.Util
{
    public static class MetadataServiceFactory
    {
        private static readonly MetadataService service = new MetadataService();

        public static MetadataService Service
        {
            get { return service; }
        }
    }

    public class MetadataService
    {
        /// <summary>The terminal's field metadata, for requests allowed <paramref name="timeout"/> milliseconds.</summary>
        public IFieldFactory GetFieldFactory(int timeout)
        {
            return new MetadataFieldFactory(timeout);
        }
    }

    /// <summary>Fields by mnemonic (case ignored) or by reference id, their line number among the fields.</summary>
    public class MetadataFieldFactory : IFieldFactory
    {
        private readonly List<MetadataField> fields = new List<MetadataField>();
        private readonly Dictionary<string, MetadataField> byMnemonic = new Dictionary<string, MetadataField>(StringComparer.OrdinalIgnoreCase);

        internal MetadataFieldFactory(int timeout)
        {
            Timeout = timeout;
            using (var reader = new StreamReader(typeof(MetadataFieldFactory).Assembly.GetManifestResourceStream("Talrotro.Util.FieldMetadata.txt"), TextEncoding))
            {
                for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                {
                    if (line.Length == 0 || line[0] == '#')
                        continue;
                    string[] columns = line.Split('|');
                    if (columns[0] == "version")
                    {
                        Version = columns[1];
                        continue;
                    }
                    var field = new MetadataField(this, fields.Count + 1, columns);
                    fields.Add(field);
                    byMnemonic.Add(field.Mnemonic, field);
                }
            }
        }

        /// <summary>Milliseconds the metadata requests are allowed.</summary>
        public int Timeout { get; private set; }

        public int ActiveFieldCount
        {
            get { return fields.Count; }
        }

        public int TotalFieldCount
        {
            get { return fields.Count; }
        }

        public string Version { get; private set; }

        public Encoding TextEncoding
        {
            get { return Encoding.UTF8; }
        }

        public IField this[int apiReferenceId]
        {
            get { return GetActiveField(apiReferenceId); }
        }

        public IField this[string mnemonic]
        {
            get { return GetField(mnemonic); }
        }

        public IField GetActiveField(int apiReferenceId)
        {
            return apiReferenceId >= 1 && apiReferenceId <= fields.Count ? fields[apiReferenceId - 1] : null;
        }

        public IField GetField(string mnemonic)
        {
            MetadataField field;
            return byMnemonic.TryGetValue(mnemonic, out field) ? field : null;
        }

        /// <summary>All the metadata is loaded with the factory, so there is nothing left to preload.</summary>
        public void PreloadActiveFields(int[] apiReferenceIds)
        {
        }

        public void PreloadFields(string[] mnemonics)
        {
        }
    }

    /// <summary>One field of the metadata; what the data does not hold is empty or false.</summary>
    public class MetadataField : IField
    {
        private readonly MetadataFieldFactory factory;
        private readonly CalcrtType dataType;
        private readonly string[] overrides;

        internal MetadataField(MetadataFieldFactory factory, int apiReferenceId, string[] columns)
        {
            this.factory = factory;
            ApiReferenceId = apiReferenceId;
            Mnemonic = columns[0];
            Description = columns[1];
            CategoryName = columns[2];
            dataType = (CalcrtType)Enum.Parse(typeof(CalcrtType), columns[3]);
            MarketApplicability = (FieldMarketApplicabilityMask)Enum.Parse(typeof(FieldMarketApplicabilityMask), columns[4]);
            overrides = columns[5].Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public int ApiReferenceId { get; private set; }

        public string CategoryName { get; private set; }

        public int DataType
        {
            get { return (int)dataType; }
        }

        public string Description { get; private set; }

        public string ExtendedDescription
        {
            get { return string.Empty; }
        }

        public FieldFunctionalApplicablilityMask FunctionalApplicability
        {
            get { return 0; }
        }

        public FieldMarketApplicabilityMask MarketApplicability { get; private set; }

        public string Mnemonic { get; private set; }

        public bool IsBidAskOnlyFiltered { get { return false; } }

        public bool IsTalrotroVWAP { get { return false; } }

        public bool IsBulkData
        {
            get { return dataType == CalcrtType.BULKD; }
        }

        public bool IsConditionCode { get { return false; } }

        public bool IsCustomVWAP { get { return false; } }

        public bool IsGreek { get { return false; } }

        public bool IsHeader { get { return false; } }

        public bool IsHistorical { get { return false; } }

        public bool IsIntraday { get { return false; } }

        public bool IsMarketDefinedVWAP { get { return false; } }

        public bool IsMarketDepth { get { return false; } }

        public bool IsObsolete { get { return false; } }

        public bool IsRealTime { get { return false; } }

        public bool IsStatic { get { return false; } }

        public short[] GetCategoryIds()
        {
            return new short[0];
        }

        public string[] GetCategoryNames()
        {
            return new[] { CategoryName };
        }

        public string[] GetObsoleteMnemonics()
        {
            return new string[0];
        }

        public IField[] GetOverrides()
        {
            return Array.ConvertAll(overrides, mnemonic => factory.GetField(mnemonic));
        }

        public bool IsMarketValid(FieldMarketApplicabilityMask market)
        {
            return (MarketApplicability & market) != 0;
        }

        public int CompareTo(object obj)
        {
            return string.CompareOrdinal(Mnemonic, ((IField)obj).Mnemonic);
        }
    }
}
