namespace Talrotro.OfficeTools.DataModel
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// Summary description for FundamentalParametersAdapter.
    /// </summary>
    public class FundamentalParametersAdapter
    {
        /// <summary>
        /// Strips one trailing A or E, ignoring case, and returns it in tail. For example, "1CQ05A"
        /// gives "1CQ05" with tail "A". A lone "A" does not match and leaves tail empty.
        /// </summary>
        public static string TrimBlendingTail(string blendingDate, out string tail)
        {
            // trims the Estimate/Actual tail
            Regex timeTailRegEx = new Regex(@"([^AE]+)([AE])$", RegexOptions.IgnoreCase);
            Match timeTailMatch = timeTailRegEx.Match(blendingDate);

            string timeTailReplacement = @"$1";

            tail = timeTailMatch.Success ? timeTailMatch.Groups[2].Value : string.Empty;

            return timeTailRegEx.Replace(blendingDate, timeTailReplacement);
        }

        public static string AdaptBDHBlendingDateFormat(string blendingDate)
        {
            // removes the Estimate/Actual tail, then moves a leading period digit
            // behind the fiscal/calendar period identifier
            string tail;
            blendingDate = TrimBlendingTail(blendingDate, out tail);

            // For example, "1CQ05" becomes "CQ105", because the digit moves behind the two-letter
            // period code.
            string pattern = @"^\s*(\d)([FC][QS])"; // Allows leading spaces before the digit
            string replacementFormat = @"$2$1"; // Swaps the first and second groups

            Regex formatRegEx = new Regex(pattern, RegexOptions.IgnoreCase);
            string dateStandardizedFormat = formatRegEx.Replace(blendingDate, replacementFormat);
            // F05 -> FY05
            string fyPattern = @"F(\s*\d\d)";
            string fyReplacementFormat = @"FY$1";
            formatRegEx = new Regex(fyPattern, RegexOptions.IgnoreCase);

            // The F pattern can match anywhere in the text, not only at the start.
            string fyStandardizedFormat = formatRegEx.Replace(dateStandardizedFormat, fyReplacementFormat);

            // Removes any spaces that the \s* parts let through.
            return fyStandardizedFormat.Trim();
        }
    }
}
