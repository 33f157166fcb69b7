/*
 * Wraps another override metadata source and removes overridable fields that do not apply to any
 * market sector in the yellow key list. The order of the remaining fields is kept. Each field is
 * tested against every listed sector, after the sector is mapped to an applicability mask, and one
 * match is enough to keep it.
 */
using System;
using System.Collections.Generic;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
    public class OverrideMetadataYellowKeyFilter : IOverrideMetadata
    {
        public OverrideMetadataYellowKeyFilter(IOverrideMetadata underlying, IYellowKeyList yellowKeyList)
        {
            this.underlying = underlying;
            this.yellowKeyList = yellowKeyList;
        }

        public IField[] LookupOverridableFields(IField reactiveField)
        {
            // When every field passes, the underlying array itself is returned, and no new list is
            // built.
            IField[] fields = this.underlying.LookupOverridableFields(reactiveField);
            for (int flen = fields.Length, f = 0; f < flen; ++f)
            {
                IField field = fields[f];
                if (!IsMarketValid(field))
                {
                    // On the first failing field, everything from that position on is dropped and
                    // only the later fields that pass are added back. For example, fields [a, b,
                    // c, d] with b and d failing give [a, c].
                    List<IField> filter = new List<IField>(fields);
                    filter.RemoveRange(f, flen - f);
                    for (int f2 = f + 1; f2 < flen; ++f2)
                    {
                        IField field2 = fields[f2];
                        if (IsMarketValid(field2))
                        {
                            filter.Add(field2);
                        }
                    }
                    fields = filter.ToArray();
                    // The inner loop has already handled all remaining fields, so the scan stops
                    // here.
                    break;
                }
            }
            return fields;
        }

        private bool IsMarketValid(IField field)
        {
            // With an empty yellow key list no field passes, so every overridable is filtered out.
            for (int i = 0; i < this.yellowKeyList.Length; ++i)
            {
                FieldMarketApplicabilityMask fieldMarket = GetFieldMarket(this.yellowKeyList[i]);
                if (field.IsMarketValid(fieldMarket))
                {
                    return true;
                }
            }
            return false;
        }

        private FieldMarketApplicabilityMask GetFieldMarket(MARKETSECTOR marketSector)
        {
            // Both the prefixed and short names of each sector map to the same mask. The MuniBond
            // and Muni sectors both become MUNICIPAL.
            switch (marketSector)
            {
                case MARKETSECTOR.MARKETSECTOR_Comdty:
                case MARKETSECTOR.COMDTY:
                    return FieldMarketApplicabilityMask.COMMODITY;
                case MARKETSECTOR.MARKETSECTOR_Corp:
                case MARKETSECTOR.CORP:
                    return FieldMarketApplicabilityMask.CORPORATE;
                case MARKETSECTOR.MARKETSECTOR_Curncy:
                case MARKETSECTOR.CURNCY:
                    return FieldMarketApplicabilityMask.CURRENCY;
                case MARKETSECTOR.MARKETSECTOR_Equity:
                case MARKETSECTOR.EQUITY:
                    return FieldMarketApplicabilityMask.EQUITY;
                case MARKETSECTOR.MARKETSECTOR_Govt:
                case MARKETSECTOR.GOVT:
                    return FieldMarketApplicabilityMask.GOVERNMENT;
                case MARKETSECTOR.MARKETSECTOR_Index:
                case MARKETSECTOR.INDEX:
                    return FieldMarketApplicabilityMask.INDEX;
                case MARKETSECTOR.MARKETSECTOR_Mtge:
                case MARKETSECTOR.MTGE:
                    return FieldMarketApplicabilityMask.MORTGAGE;
                case MARKETSECTOR.MARKETSECTOR_MuniBond:
                    return FieldMarketApplicabilityMask.MUNICIPAL;
                case MARKETSECTOR.MARKETSECTOR_Muni:
                case MARKETSECTOR.MUNI:
                    return FieldMarketApplicabilityMask.MUNICIPAL;
                case MARKETSECTOR.MARKETSECTOR_M_Mkt:
                case MARKETSECTOR.M_MKT:
                    return FieldMarketApplicabilityMask.MONEY_MKT;
                case MARKETSECTOR.MARKETSECTOR_Pfd:
                case MARKETSECTOR.PFD:
                    return FieldMarketApplicabilityMask.PREFERRED;
                case MARKETSECTOR.MARKETSECTOR_Physical:
                    return FieldMarketApplicabilityMask.PHYSICAL_COMMOD;
                default:
                    // Any sector not listed makes the lookup throw, even if the field would have
                    // matched a later key in the list.
                    throw new NotImplementedException();
            }
        }
        private IOverrideMetadata underlying;
        private IYellowKeyList yellowKeyList;
    }
}
