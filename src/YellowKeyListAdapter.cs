namespace Talrotro.OfficeTools.DataModel
{
    using System;
    using Talrotro.Util.Api.DataTypes;

    /// <summary>An adapter used to add list behavior to an array of MARKETSECTORS.</summary>
    public class YellowKeyListAdapter : IYellowKeyList
    {
        /// <summary>Client code should use this list to create a new list for use on the BB function,
        /// to have a consistent list of market sectors in all like BB functions. This is similar to
        /// how other list like the IndexList are created as the definitive list of values for its
        /// use in other functions.</summary>
        private readonly MARKETSECTOR[] marketSectors;

        /// <summary>Initializes a new instance of the <see cref="YellowKeyListAdapter"/> class.</summary>
        /// <remarks>To be useful, use the Sort method to order it.</remarks>
        /// <param name="marketSectors">Array of market sectors to use in the list.</param>
        public YellowKeyListAdapter(MARKETSECTOR[] marketSectors)
        {
            // The array is kept as given, not copied, so later changes to it, including Sort, show
            // through Length, the indexer and ToArray.
            this.marketSectors = marketSectors;
        }

        /// <summary>Gets the all standard market sectors (yellow keys).</summary>
        /// <value>All standard market sectors.</value>
        public static MARKETSECTOR[] AllStandard
        {
            get
            {
                // A new array on each read, so callers may change it freely; its order is the one
                // Sort applies. PFD is not in it.
                return new MARKETSECTOR[]
                {
                    MARKETSECTOR.GOVT,
                    MARKETSECTOR.CORP,
                    MARKETSECTOR.MTGE,
                    MARKETSECTOR.MMKT,
                    MARKETSECTOR.MUNI,
                    MARKETSECTOR.EQUITY,
                    MARKETSECTOR.COMDTY,
                    MARKETSECTOR.CMDTY,
                    MARKETSECTOR.INDEX,
                    MARKETSECTOR.CURNCY,
                    MARKETSECTOR.INDIC
                };
            }
        }

        /// <summary>Sort the given market sector list in the standard yellow key order.</summary>
        /// <param name="marketSectors">Market sectors to be ordered.</param>
        public static void Sort(MARKETSECTOR[] marketSectors)
        {
            // Standard sectors sort by their position in AllStandard; any others go after them,
            // ordered by enum value among themselves. For example, PFD, INDEX, GOVT sorts to GOVT,
            // INDEX, PFD.
            Comparison<MARKETSECTOR> comparison = (ms1, ms2) =>
            {
                if (ms1 == ms2)
                    return 0;

                // Each read of AllStandard builds a fresh array, so every comparison allocates
                // two.
                int location1 = Array.IndexOf(AllStandard, ms1);
                int location2 = Array.IndexOf(AllStandard, ms2);

                if (location1 < 0)
                    return location2 < 0 ? ms1.CompareTo(ms2) : 1;
                if (location2 < 0)
                    return -1;

                // Positions range from 0 to 10, so the subtraction cannot overflow.
                return location1 - location2;
            };
            // Sorts the caller's array in place. The sort is unstable, but the comparison returns
            // 0 only for equal values, so the result is still fixed.
            Array.Sort(marketSectors, comparison);
        }

        /// <summary>
        /// Convert a market sector to a yellow key string as used by the BB.
        /// </summary>
        /// <param name="marketSector">marketSector to convert to a string.</param>
        /// <returns>A string representing a market sector as used by the BB, or "Not Supported".</returns>
        public static string ToString(MARKETSECTOR marketSector)
        {
            switch (marketSector)
            {
                // For these sectors the enum name is the yellow key string.
                case MARKETSECTOR.CMDTY:
                case MARKETSECTOR.COMDTY:
                case MARKETSECTOR.CURNCY:
                case MARKETSECTOR.CORP:
                case MARKETSECTOR.GOVT:
                case MARKETSECTOR.INDEX:
                case MARKETSECTOR.INDIC:
                case MARKETSECTOR.EQUITY:
                case MARKETSECTOR.MTGE:
                case MARKETSECTOR.MUNI:
                case MARKETSECTOR.PFD:
                    return marketSector.ToString();
                // MMKT alone has a display string that differs from its enum name.
                case MARKETSECTOR.MMKT:
                    return "M-Mkt";
                default:
                    return "Not Supported";
            }
        }

        /// <summary>
        /// Convert from a string yellow key to a market sector as understood by the partner API.
        /// </summary>
        /// <param name="value">The string value of market sector to convert.</param>
        /// <returns>The market sector.</returns>
        /// <exception cref="FormatException">Thrown if the value string is not a known market sector as understood
        /// by this class.</exception>
        public static MARKETSECTOR Parse(string value)
        {
            // BAS returns a value of M-Mkt for the Money market sector as in FT MM for "Money", 
            // this problem hasn't been seen with the WAPI sector however no harm is done as long 
            // as M-Mkt is not a valid yellow key. There is no way to map an M-Mkt function, so ignore it.
            // This next stanza is supposed to be exhaustive when considering all possiblle market sectors.
            // However there are instances where functions return a value in the actual object that
            // is not supported in one or more function because the function will not accept a particular
            // market sector. For example Functions that use Market sectors to subscribe to (at least SRSF etc).
            string v = value.ToLower();
            // The match ignores case, and Parse(ToString(x)) returns x for every supported sector.
            // Money market also accepts its enum name, "mmkt". A null value throws
            // NullReferenceException.
            if (v == ToString(MARKETSECTOR.CMDTY).ToLower())
                return MARKETSECTOR.CMDTY;
            else if (v == ToString(MARKETSECTOR.CORP).ToLower())
                return MARKETSECTOR.CORP;
            else if (v == ToString(MARKETSECTOR.CURNCY).ToLower())
                return MARKETSECTOR.CURNCY;
            else if (v == ToString(MARKETSECTOR.COMDTY).ToLower())
                return MARKETSECTOR.COMDTY;
            else if (v == ToString(MARKETSECTOR.GOVT).ToLower())
                return MARKETSECTOR.GOVT;
            else if (v == ToString(MARKETSECTOR.INDEX).ToLower())
                return MARKETSECTOR.INDEX;
            else if (v == ToString(MARKETSECTOR.MTGE).ToLower())
                return MARKETSECTOR.MTGE;
            else if (v == ToString(MARKETSECTOR.MUNI).ToLower())
                return MARKETSECTOR.MUNI;
            else if (v == ToString(MARKETSECTOR.PFD).ToLower())
                return MARKETSECTOR.PFD;
            else if (v == ToString(MARKETSECTOR.EQUITY).ToLower())
                return MARKETSECTOR.EQUITY;
            else if (v == ToString(MARKETSECTOR.INDIC).ToLower())
                return MARKETSECTOR.INDIC;
            else if (v == ToString(MARKETSECTOR.MMKT).ToLower())
                return MARKETSECTOR.MMKT;
            else if (v == MARKETSECTOR.MMKT.ToString().ToLower()) // Enumeration name of the Money market sector.
                return MARKETSECTOR.MMKT;

            // Anything unmatched throws, including "Not Supported" from ToString, so unsupported
            // sectors do not round-trip. The message shows the lower-cased input.
            throw new FormatException("Unrecognized market sector:" + v);
        }

        /// <summary>
        /// Returns a Market Sector array of the internal list representing this object.
        /// </summary>
        /// <returns>Market sectors.</returns>
        public MARKETSECTOR[] ToArray()
        {
            // The internal array itself, so a caller's changes affect this list.
            return this.marketSectors;
        }

        /// <summary>Convert the market sector list to a list of string for display to users.</summary>
        /// <param name="marketSectors">Market sectors to convert.</param>
        /// <returns>Market sectors converted to strings matching their Talrotro representations.</returns>
        public static string[] ToStringArray(MARKETSECTOR[] marketSectors)
        {
            // An empty input gives an empty array, and unsupported sectors become "Not Supported".
            int count = marketSectors.Length;
            var asStrings = new string[count];
            for (int i = 0; i < count; i++)
                asStrings[i] = ToString(marketSectors[i]);
            return asStrings;
        }

        /// <summary>
        /// Gets the length of the underlying list of market sectors.
        /// </summary>
        /// <value>The length.</value>
        public int Length
        {
            get { return this.marketSectors.Length; }
        }

        /// <summary>
        /// Provides an indexable implementation.
        /// </summary>
        /// <param name="index">The index of the market sector to retrieve.</param>
        /// <returns>Market sector at the given index.</returns>
        public MARKETSECTOR this[int index]
        {
            get
            {
                return this.marketSectors[index];
            }
        }
    }
}
