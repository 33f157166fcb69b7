/*
 * Maps each report parameter to its row offset within a fundamentals block. Two fixed layouts are
 * defined, and a factory chooses between them from a marker string. FundamentalsParametersReader
 * adds these offsets to the block's top-left cell.
 */
using System;

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// Interface for row factory
    /// </summary>
    public interface IFundamentalsRow
    {
        /// <summary>
        /// Each member is a row offset from the block's top-left cell. In both layouts ROW_END, 11,
        /// is the row just after the last parameter row.
        /// </summary>
        int SECURITY_TYPED { get; }
        int SECURITY_NAME { get; }
        int START_DATE { get; }
        int END_DATE { get; }
        int PERIODICITY { get; }
        int DISPLAY { get; }
        int CURRENCY { get; }
        int DATA_TYPE { get; }
        int REPORTED_STATUS { get; }
        int CONSOLIDATION_LEVEL { get; }
        int SCALING_FACTOR { get; }
        int ROW_END { get; }
    }

    /// <summary>
    /// Constant ROW for old layout
    /// </summary>
    public class OldFundamentalsLayoutROW : IFundamentalsRow
    {
        public int SECURITY_TYPED { get { return 0; } }
        public int SECURITY_NAME { get { return 1; } }
        public int START_DATE { get { return 2; } }
        public int END_DATE { get { return 3; } }
        public int PERIODICITY { get { return 4; } }
        public int DISPLAY { get { return 5; } }
        public int CURRENCY { get { return 6; } }
        public int DATA_TYPE { get { return 7; } }
        public int REPORTED_STATUS { get { return 8; } }
        public int CONSOLIDATION_LEVEL { get { return 9; } }
        public int SCALING_FACTOR { get { return 10; } }
        public int ROW_END { get { return 11; } }
    }

    /// <summary>
    /// Constant ROW For new Fudamentals Layout
    /// </summary>
    public class NewFundamentalsLayoutROW : IFundamentalsRow
    {
        /// <summary>
        /// Differs from the old layout only in rows 1 to 6: currency moves up to row 1, which
        /// shifts security name, start date, end date, periodicity and display down one row. Rows 7
        /// and later match the old layout.
        /// </summary>
        public int SECURITY_TYPED { get { return 0; } }
        public int CURRENCY { get { return 1; } }
        public int SECURITY_NAME { get { return 2; } }
        public int START_DATE { get { return 3; } }
        public int END_DATE { get { return 4; } }
        public int PERIODICITY { get { return 5; } }
        public int DISPLAY { get { return 6; } }
        public int DATA_TYPE { get { return 7; } }
        public int REPORTED_STATUS { get { return 8; } }
        public int CONSOLIDATION_LEVEL { get { return 9; } }
        public int SCALING_FACTOR { get { return 10; } }
        public int ROW_END{ get { return 11; } }
    }

    /// <summary>
    /// Factory of row offset for different Fundamentals Layout
    /// </summary>
    public class FundamentalsRowFactory
    {
        /// <summary>
        /// Only a marker equal to currency after trimming and lowercasing selects the new layout.
        /// Null, empty or any other text gives the old one, and every call returns a new instance.
        /// </summary>
        public static IFundamentalsRow GetFundamentalsRow(string marker)
        {

            if (String.IsNullOrEmpty(marker))
            {
                return new OldFundamentalsLayoutROW();
            }

            if (marker.ToLower().Trim() == "currency")
            {
                return new NewFundamentalsLayoutROW();
            }

            return new OldFundamentalsLayoutROW();
        }
    }
}
