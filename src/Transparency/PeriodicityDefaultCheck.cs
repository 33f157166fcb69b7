namespace Talrotro.OfficeTools.DataModel.Transparency
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// The purpose of this class is to extract periodicity from the start date if not already specified.
    /// NOTE: The regex is dependent on the formatting in the DateOffsetAndPeriodPrezenter class.
    /// </summary>
    public class PeriodicityDefaultCheck
    {
        /// <summary>
        /// Unanchored: optional sign, digits, then a two-letter code. For example, "-1CY" gives
        /// infer "CY". The input is uppercased first, so only uppercase letters need to match.
        /// </summary>
        private static Regex match = new Regex(
            @"[\+-]?\d*(?<infer>[ACF][DWMQSY])",
            RegexOptions.Compiled);

        /// <summary>
        /// Requires a sign, digits and a trailing A or E. For example, "+2FQA" gives infer "FQ".
        /// </summary>
        private static Regex[] matchNewStyleOthers = new[]
            {
                new Regex(
                    @"[\+-]\d+(?<infer>[ACF][DWMQSY])[AE]",
                    RegexOptions.Compiled),
            };

        /// <summary>
        /// The second letter is optional and digits must follow. "FY2020" gives infer "FY", "FQ1A"
        /// gives "FQ", and "F2020" gives "F".
        /// </summary>
        private static Regex matchNewStyleSpecial = new Regex(
            @"\d*(?<infer>[ACF][DWMQSY]?)\d+[AE]?",
            RegexOptions.Compiled);

        /// <summary>
        /// Captures the digits after the prefix so their length can be checked: "FY2020" gives year
        /// "2020".
        /// </summary>
        private static Regex matchNewStyleYear = new Regex(
            @"[ACF][DWMQSY]?(?<year>\d+)",
            RegexOptions.Compiled);

        /// <summary>
        /// Initializes a new instance of the <see cref="PeriodicityDefaultCheck"/> class.
        /// </summary>
        /// <param name="startDateArgument">The start date argument.</param>
        /// <param name="periodicityArgument">The periodicity argument.</param>
        public PeriodicityDefaultCheck(string startDateArgument, string periodicityArgument)
        {
            this.StartDateArgument = startDateArgument;
            this.PeriodicityArgument = periodicityArgument;
        }

        /// <summary>
        /// Gets the inferred periodicity.
        /// </summary>
        /// <value>The inferred periodicity.</value>
        public string InferredPeriodicity
        {
            get
            {
                // If it is specified that the periodicity should not be inferred returns periodicityArgument
                if (!string.IsNullOrEmpty(this.PeriodicityArgument))
                {
                    // An explicit periodicity always wins and is returned as given, without
                    // uppercasing or validation.
                    return this.PeriodicityArgument;
                }
                else
                {
                    // Executes search and extracts periodicity from start date; Returns null if not found
                    Match startDateMatch = match.Match(this.StartDateArgument.Replace(" ", string.Empty).ToUpper());
                    // Spaces are removed and the text uppercased first, so "-1 cy" gives "CY".
                    // StartDateArgument must be non-null here, or Replace throws.
                    if (startDateMatch.Success)
                    {
                        return startDateMatch.Groups["infer"].ToString();
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }


        /// <summary>
        /// Gets the inferred periodicity from new style dates.
        /// </summary>
        /// <value>The inferred periodicity from new style dates.</value>
        public string InferredPeriodicityFromNewStyleDates
        {
            get
            {
                // If it is specified that the periodicity should not be inferred returns periodicityArgument
                if (!string.IsNullOrEmpty(this.PeriodicityArgument))
                {
                    return this.PeriodicityArgument;
                }

                // Executes search and extracts periodicity from start date; Returns null if not found
                Match startDateMatch = matchNewStyleSpecial.Match(this.StartDateArgument.Replace(" ", string.Empty).ToUpper());
                if (startDateMatch.Success)
                {
                    string value = startDateMatch.Value;
                    // An A or E suffix is accepted directly. For example, "FQ1A" gives "FQ".
                    if (value.EndsWith("A") || value.EndsWith("E"))
                    {
                        return startDateMatch.Groups["infer"].ToString();
                    }
                    else
                    {
                        Match matchYear = matchNewStyleYear.Match(value);
                        // Without a suffix, only a four-digit year counts. "FY2020" gives "FY",
                        // while "FY20" falls through to the patterns below.
                        if (matchYear.Success && matchYear.Groups["year"].ToString().Length == 4)
                        {
                            return startDateMatch.Groups["infer"].ToString();
                        }
                    }
                }

                // Reached when the special pattern fails or its match is rejected.
                foreach (Regex re in matchNewStyleOthers)
                {
                    Match match = re.Match(this.StartDateArgument.Replace(" ", string.Empty).ToUpper());
                    if (match.Success)
                    {
                        return match.Groups["infer"].ToString();
                    }
                }

                // Null means no pattern yielded a periodicity.
                return null;
            }
        }

        /// <summary>Gets or sets the start date argument.</summary>
        /// <value>The start date argument.</value>
        private string StartDateArgument { get; set; }

        /// <summary>Gets or sets the periodicity argument.</summary>
        /// <value>The periodicity argument.</value>
        private string PeriodicityArgument { get; set; }
    }
}
