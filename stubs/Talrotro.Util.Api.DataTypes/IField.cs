// Stand-in for the terminal API's field metadata interfaces (Talrotro.Util.Api.DataTypes).
using System;
using System.Text;

namespace Talrotro.Util.Api.DataTypes
{
    public interface IField : IComparable
    {
        int ApiReferenceId { get; }
        string CategoryName { get; }
        int DataType { get; }
        string Description { get; }
        string ExtendedDescription { get; }
        FieldFunctionalApplicablilityMask FunctionalApplicability { get; }
        FieldMarketApplicabilityMask MarketApplicability { get; }
        string Mnemonic { get; }
        bool IsBidAskOnlyFiltered { get; }
        bool IsTalrotroVWAP { get; }
        bool IsBulkData { get; }
        bool IsConditionCode { get; }
        bool IsCustomVWAP { get; }
        bool IsGreek { get; }
        bool IsHeader { get; }
        bool IsHistorical { get; }
        bool IsIntraday { get; }
        bool IsMarketDefinedVWAP { get; }
        bool IsMarketDepth { get; }
        bool IsObsolete { get; }
        bool IsRealTime { get; }
        bool IsStatic { get; }
        short[] GetCategoryIds();
        string[] GetCategoryNames();
        string[] GetObsoleteMnemonics();
        IField[] GetOverrides();
        bool IsMarketValid(FieldMarketApplicabilityMask market);
    }

    public interface IFieldFactory
    {
        int ActiveFieldCount { get; }
        int TotalFieldCount { get; }
        string Version { get; }
        Encoding TextEncoding { get; }
        IField GetActiveField(int apiReferenceId);
        IField GetField(string mnemonic);
        void PreloadActiveFields(int[] apiReferenceIds);
        void PreloadFields(string[] mnemonics);
        IField this[int apiReferenceId] { get; }
        IField this[string mnemonic] { get; }
    }
}
