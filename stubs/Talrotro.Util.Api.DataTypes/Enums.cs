// Stand-in for the terminal API's data-type enums (Talrotro.Util.Api.DataTypes): the members the data model names.
using System;

namespace Talrotro.Util.Api.DataTypes
{
    /// <summary>Market sectors (yellow keys). CMDTY and COMDTY differ; M_MKT is MMKT; the MARKETSECTOR_* names are values of their own, so each key prints as its plain name.</summary>
    public enum MARKETSECTOR
    {
        GOVT = 1,
        CORP,
        MTGE,
        MMKT,
        MUNI,
        PFD,
        EQUITY,
        COMDTY,
        CMDTY,
        INDEX,
        CURNCY,
        INDIC,
        M_MKT = MMKT,
        MARKETSECTOR_Govt = 101,
        MARKETSECTOR_Corp,
        MARKETSECTOR_Mtge,
        MARKETSECTOR_M_Mkt,
        MARKETSECTOR_Muni,
        MARKETSECTOR_MuniBond,
        MARKETSECTOR_Pfd,
        MARKETSECTOR_Equity,
        MARKETSECTOR_Comdty,
        MARKETSECTOR_Index,
        MARKETSECTOR_Curncy,
        MARKETSECTOR_Physical
    }

    /// <summary>Ticker qualifiers; GRNCY is the generic one. The others are the names the data model's TickerTypeList.xml lists.</summary>
    public enum QUALIFIER
    {
        GRNCY,
        COMPOSITE,
        PRIMARY,
        OTC,
        REGIONAL
    }

    [Flags]
    public enum FieldMarketApplicabilityMask
    {
        GOVERNMENT = 0x1,
        CORPORATE = 0x2,
        MORTGAGE = 0x4,
        MONEY_MKT = 0x8,
        MUNICIPAL = 0x10,
        PREFERRED = 0x20,
        EQUITY = 0x40,
        COMMODITY = 0x80,
        INDEX = 0x100,
        CURRENCY = 0x200,
        PHYSICAL_COMMOD = 0x400,
        ALL_EXCEPT_COMMODITIES = GOVERNMENT | CORPORATE | MORTGAGE | MONEY_MKT | MUNICIPAL | PREFERRED | EQUITY | INDEX | CURRENCY
    }

    [Flags]
    public enum FieldFunctionalApplicablilityMask
    {
    }
}
