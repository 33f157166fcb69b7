namespace Talrotro.OfficeTools.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Xml.XPath;
    using Talrotro.Util;
    using Talrotro.Util.Api.DataTypes;

    /// <summary>
    /// Ticker type are QUALIFIERs, which correspond to exchanges.
    /// While many user-friendly names exist for this, the Name
    /// used here is consistent with API usage, See Talrotro.Util.API.DataTypes.QUALIFIER.
    /// </summary>
    public class TickerType
    {
        private readonly string name;
        private readonly QUALIFIER value;
        private bool deprecated;

        /// <summary>
        /// Gets name of this TickerType.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Gets underlying enumeration value of this TickerType.
        /// </summary>
        /// <value>The value.</value>
        public QUALIFIER Value
        {
            get { return this.value; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="TickerType"/> is deprecated.
        /// </summary>
        /// <value><c>true</c> if deprecated; otherwise, <c>false</c>.</value>
        public bool Deprecated
        {
            get
            {
                return this.deprecated;
            }
        }

        /// <summary>Initializes a new instance of the <see cref="TickerType"/> class.</summary>
        /// <remarks>The value defaults to the zero value of the enumeration.</remarks>
        public TickerType()
        {
            // Name stays null here, so ToString gives an empty string for such an instance.
            this.value = default(QUALIFIER);
        }

        /// <summary>Initializes a new instance of the <see cref="TickerType"/> class.</summary>
        /// <param name="name">Name of the ticker type.</param>
        /// <param name="value">Value of the ticker type.</param>
        /// <param name="deprecated">True if this qualifer has been deprecated in the partner API.</param>
        public TickerType(string name, QUALIFIER value, bool deprecated)
        {
            this.name = name;
            this.value = value;
            this.deprecated = deprecated;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
        /// This routine implements TickerType equality per Talrotro's definition.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with the current <see cref="object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="object"/> is equal to the current <see cref="object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            var other = obj as TickerType;
            // Equality uses Value only: two instances with different names or deprecation flags
            // but the same QUALIFIER are equal.
            return other != null && this.Value == other.Value;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.</summary>
        /// <returns>
        /// A <see cref="int"/> hash code for the current <see cref="object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Must hash Value alone to stay consistent with Equals.
            return this.value.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current <see cref="object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> that represents the current <see cref="object"/>.
        /// </returns>
        public override string ToString()
        {
            return this.name ?? string.Empty;
        }
    }

    /// <summary>
    /// Utilities providing a list of QUALIFIERS that are known to SECF and BAS
    /// as well as utilties to help parse the input of users for ticker types in
    /// security argument strings. This class extracts out the XML resource
    /// representing this list.
    /// </summary>
    public class TickerTypeList
    {
        private readonly TickerType[] masterList;

        /// <summary>Initializes a new instance of the <see cref="TickerTypeList"/> class.</summary>
        public TickerTypeList()
        {
            using (var stream = EmbeddedResource.Open(this.GetType().Assembly, "Talrotro.OfficeTools.DataModel.Security." + Properties.Resources.TicketTypeList))
            {
                var xml = new XPathDocument(stream).CreateNavigator();

                var items = xml.Select("/TickerTypes/TickerType");
                // item is fetched once before the loop; keep MoveNext ahead of the reads, since
                // GetAttribute reads whatever node the last MoveNext reached.
                var item = items.Current;
                // Count evaluates the whole selection up front so the array can be sized exactly;
                // no TickerType nodes gives an empty list.
                int count = items.Count;
                this.masterList = new TickerType[count];
                for (int i = 0; i < count; i++)
                {
                    items.MoveNext();
                    string name = item.GetAttribute("Name", string.Empty);
                    string value = item.GetAttribute("Value", string.Empty);
                    // Only the exact, case-sensitive string "true" marks deprecation; a missing
                    // attribute reads as an empty string and gives false.
                    bool deprecated = item.GetAttribute("Deprecated", string.Empty) == "true";
                    // Enum.Parse is case-sensitive here, and a Value that is not a QUALIFIER name
                    // throws, so one bad entry fails the whole constructor.
                    this.masterList[i] = new TickerType(name, (QUALIFIER)Enum.Parse(typeof(QUALIFIER), value), deprecated);
                }
            }
        }

        /// <summary>
        /// Returns a deserialized master list of TickerTypes.
        /// </summary>
        /// <value>The list.</value>
        public TickerType[] List
        {
            get
            {
                return this.masterList;
            }
        }

        /// <summary>
        /// Extracts and verifies a ticker type supplied as the qualifier portion of a security string.
        /// The last and next-to-last string tokens are used for the comparison, which
        /// is how the API parses the security string argument.
        /// </summary>
        /// <param name="securityString">String containing security token.</param>
        /// <param name="tickerType">Extracted ticker type</param>
        /// <returns>True if tokens in the string argument refer to a known Ticker Type.</returns>
        public bool TryExtractTickerType(string securityString, out TickerType tickerType)
        {
            // Splitting on single spaces keeps empty tokens: "A  B" gives "A", "" and "B". A null
            // argument throws, and an empty or blank one leaves one token.
            string[] tokens = securityString.Trim().Split(' ');
            // A lone token is the security itself, so no qualifier can be present.
            if (tokens.Length == 1)
            {
                tickerType = null; // No possible ticker type; no further processing needed; grncy is default.
            }
            else
            {
                // Some functions may accept only the portion of the string that represents a qualifier
                // token which usually is the last portion of the string; so check the last string token
                // to try and backward compatible with existing code that uses this approach.
                string lastToken = tokens[tokens.Length - 1].Trim();
                // For "A B C", C is tried first and B only if C fails; A is never tried.
                if (!this.TryParse(lastToken, true, out tickerType))
                {
                    // Didn't produce a ticker type, use the last-but-one string token instead. This is necessary
                    // to support other function(s) that accept a fully-qualified API qualifier string.
                    if (tokens.Length > 2)
                    {
                        string lastButOneToken = tokens[tokens.Length - 2].Trim();
                        // The result is ignored because TryParse leaves tickerType null on
                        // failure, which the return below checks.
                        this.TryParse(lastButOneToken, true, out tickerType);
                    }
                }
            }

            return tickerType != null;
        }


        /// <summary>
        /// Tries to convert a token to a known ticker type.
        /// </summary>
        /// <param name="token">Token to test if it can convert to a ticker type.</param>
        /// <param name="ignoreCase"><c>true</c> to ignore case; <c>false</c> to regard case.</param>
        /// <param name="tickerType">Result of this method. Null if not able to convert the token to a known ticker type.</param>
        /// <returns>True if the token could be matched to a known ticker.</returns>
        public bool TryParse(string token, bool ignoreCase, out TickerType tickerType)
        {
            QUALIFIER qualifier;
            // Set before any early return, so every false result leaves tickerType null.
            tickerType = null;

            Type type = typeof(QUALIFIER);
            try
            {
                // Empty, blank or unknown names throw ArgumentException, and so does a null token,
                // because ArgumentNullException derives from it.
                qualifier = (QUALIFIER)Enum.Parse(type, token, ignoreCase);
            }
            catch (ArgumentException)
            {
                return false;
            }

            Predicate<TickerType> found = delegate(TickerType test)
            {
                return test.Value == qualifier;
            };
            // A name that parses but has no entry in the XML list still gives false; the first
            // matching entry is returned.
            tickerType = Array.Find(this.masterList, found);
            return tickerType != null;
        }
    }
}
