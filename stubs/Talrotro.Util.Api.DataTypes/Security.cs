// Stand-in for the terminal API's Security: parses "IBM US Equity"-style strings.
using System;

namespace Talrotro.Util.Api.DataTypes
{
    public class Security
    {
        private static readonly MARKETSECTOR[] YellowKeys =
        {
            MARKETSECTOR.GOVT, MARKETSECTOR.CORP, MARKETSECTOR.MTGE, MARKETSECTOR.MMKT, MARKETSECTOR.MUNI, MARKETSECTOR.PFD,
            MARKETSECTOR.EQUITY, MARKETSECTOR.COMDTY, MARKETSECTOR.CMDTY, MARKETSECTOR.INDEX, MARKETSECTOR.CURNCY, MARKETSECTOR.INDIC
        };

        /// <summary>Reads "TICKER [EXCH] YELLOWKEY [QUALIFIER]": the display name runs up to the yellow key.</summary>
        public Security(string security)
        {
            string[] tokens = (security ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            DisplayName = string.Join(" ", tokens);
            Qualifier = QUALIFIER.GRNCY;
            for (int i = tokens.Length - 1; i > 0; i--)
            {
                MARKETSECTOR sector;
                if (!TryParseYellowKey(tokens[i], out sector))
                    continue;
                MarketSector = sector;
                DisplayName = string.Join(" ", tokens, 0, i + 1);
                QUALIFIER qualifier;
                if (i == tokens.Length - 2 && Enum.TryParse(tokens[i + 1], true, out qualifier))
                    Qualifier = qualifier;
                break;
            }
        }

        public string DisplayName { get; private set; }

        public MARKETSECTOR MarketSector { get; private set; }

        public QUALIFIER Qualifier { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as Security;
            return other != null && string.Equals(DisplayName, other.DisplayName, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return DisplayName.ToUpperInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return DisplayName;
        }

        private static bool TryParseYellowKey(string token, out MARKETSECTOR sector)
        {
            string key = token.Replace("-", string.Empty).ToUpperInvariant();
            sector = Enum.IsDefined(typeof(MARKETSECTOR), key) ? (MARKETSECTOR)Enum.Parse(typeof(MARKETSECTOR), key) : 0;
            return Array.IndexOf(YellowKeys, sector) >= 0;
        }
    }
}
