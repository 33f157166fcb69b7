namespace Talrotro.OfficeTools.DataModel.Bas
{
    /// <summary>A set of utilities that ease mapping bcp enumerations to text friendly enumerations.</summary>
    public class FundamentalDataMapper
    {
        /// <summary>Gets the period enumeration.</summary>
        /// <param name="templateId">The template id.</param>
        /// <returns>The pgeo for the template id.</returns>
        public static int GetPGEO(int templateId)
        {
            // Template ids other than the three handled below fall through and return 0.
            int periodEnum = 0;
            if (templateId == (int)eqfdmsrv.BAL_TEMPLATE.BALANCE_SHEET)
            {
                periodEnum = (int)eqfdmsrv.DESIRED_PGEO.QUARTERLY;
            }
            else if (templateId == (int)eqfdmsrv.BAL_TEMPLATE.INCOME_STMT)
            {
                periodEnum = (int)eqfdmsrv.DESIRED_PGEO.ANNUAL;
            }
            else if (templateId == (int)eqfdmsrv.BAL_TEMPLATE.ALL_ESTIMATES)
            {
                periodEnum = (int)eqfdmsrv.DESIRED_PGEO.WILDCARD;
            }

            return periodEnum;
        }

        /// <summary>
        /// Gets the type of the parent consolidated.
        /// </summary>
        /// <param name="consolidationLevel">The consolidation level.</param>
        /// <returns>The parent consolidated choice.</returns>
        public static eqfdmsrv.ParentConsolidatedChoice GetParentConsolidatedChoice(string consolidationLevel)
        {
            // Null, or any string other than exactly "Y" or "N", leaves the default ALL. The match
            // is ordinal and case-sensitive, so "y" or " Y" also gives ALL.
            eqfdmsrv.ParentConsolidatedChoice consolidationLevelEnum = eqfdmsrv.ParentConsolidatedChoice.ALL;
            if (consolidationLevel != null)
            {
                switch (consolidationLevel)
                {
                    case "Y":
                        consolidationLevelEnum = eqfdmsrv.ParentConsolidatedChoice.CONS;
                        break;
                    case "N":
                        consolidationLevelEnum = eqfdmsrv.ParentConsolidatedChoice.UNCONS;
                        break;
                    default:
                        break;
                }
            }

            return consolidationLevelEnum;
        }
    }
}
