/*
 * Builds the text returned for smart tag RTD requests. SmartTagMenuConfig matches a yellow-key tag
 * to a market sector by case-insensitive name. It takes that sector's items from the user's saved
 * menu, or from the default menu when they are missing, and encodes them with the screen number as
 * pipe-separated text. A tag that matches nothing, missing items, or a SmartTagRequestException
 * all yield a fixed "Menu not available" string. EncloseYellowKey wraps sector names found in free
 * text in angle brackets.
 */
using NLog;
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Talrotro.OfficeTools.DataModel
{
    public class SmartTagRtdOperations
    {
        static readonly Logger LOGGER = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Encodes as screen 1 with one item, giving "1|Menu not available", and serves as the
        /// fallback result.
        /// </summary>
        static readonly string MENU_NOT_AVAIL = Encode(1, new[] { "Menu not available" });

        /// <summary>
        /// Only the member names are used, as alternatives in the EncloseYellowKey pattern; the
        /// XmlEnum attribute and the numbers play no part there.
        /// </summary>
        enum Market
        {
            Govt = 0,
            Corp = 1,
            Mtge = 2,
            [XmlEnum("M-mkt")]
            Mmkt = 3,
            Muni = 4,
            Pfd = 5,
            Equity = 6,
            Comdty = 7,
            Index = 8,
            Curncy = 9
        }

        public static object GetLocalizedCustomizeFunctionString()
        {
            return "Customize ...";
        }

        public static string SmartTagMenuConfig(string tag)
        {
            string result = MENU_NOT_AVAIL;

            try
            {
                SmartTagMenu menu = SmartTagMenuWebServiceSerializer.DeserilializeSmartTagMenu();
                SmartTagMenu defaultMenu = SmartTagMenuSerializer.DefaultMenu;
                // The screen comes from the saved menu whenever one exists, even when that
                // sector's items fall back to the defaults.
                int screenNumber = menu != null ? menu.Screen : defaultMenu.Screen;

                // A tag that matches none of the ten sectors leaves result at MENU_NOT_AVAIL.
                if (Matches(tag, Util.Api.DataTypes.MARKETSECTOR.GOVT))
                {
                    result = Encode(screenNumber, menu != null && menu.GovtMenuItem != null ? menu.GovtMenuItem : defaultMenu.GovtMenuItem);
                }
                else if (Matches(tag, Util.Api.DataTypes.MARKETSECTOR.CORP))
                {
                    result = Encode(screenNumber, menu != null && menu.CorpMenuItem != null ? menu.CorpMenuItem : defaultMenu.CorpMenuItem);
                }
                else if (Matches(tag, Util.Api.DataTypes.MARKETSECTOR.MTGE))
                {
                    result = Encode(screenNumber, menu != null && menu.MtgeMenuItem != null ? menu.MtgeMenuItem : defaultMenu.MtgeMenuItem);
                }
                else if (Matches(tag, Util.Api.DataTypes.MARKETSECTOR.M_MKT))
                {
                    result = Encode(screenNumber, menu != null && menu.MMktMenuItem != null ? menu.MMktMenuItem : defaultMenu.MMktMenuItem);
                }
                else if (Matches(tag, Util.Api.DataTypes.MARKETSECTOR.MUNI))
                {
                    result = Encode(screenNumber, menu != null && menu.MuniMenuItem != null ? menu.MuniMenuItem : defaultMenu.MuniMenuItem);
                }
                else if (Matches(tag, Util.Api.DataTypes.MARKETSECTOR.PFD))
                {
                    result = Encode(screenNumber, menu != null && menu.PfdMenuItem != null ? menu.PfdMenuItem : defaultMenu.PfdMenuItem);
                }
                else if (Matches(tag, Util.Api.DataTypes.MARKETSECTOR.EQUITY))
                {
                    result = Encode(screenNumber, menu != null && menu.EquityMenuItem != null ? menu.EquityMenuItem : defaultMenu.EquityMenuItem);
                }
                else if (Matches(tag, Util.Api.DataTypes.MARKETSECTOR.COMDTY))
                {
                    result = Encode(screenNumber, menu != null && menu.ComdtyMenuItem != null ? menu.ComdtyMenuItem : defaultMenu.ComdtyMenuItem);
                }
                else if (Matches(tag, Util.Api.DataTypes.MARKETSECTOR.INDEX))
                {
                    result = Encode(screenNumber, menu != null && menu.IndexMenuItem != null ? menu.IndexMenuItem : defaultMenu.IndexMenuItem);
                }
                else if (Matches(tag, Util.Api.DataTypes.MARKETSECTOR.CURNCY))
                {
                    result = Encode(screenNumber, menu != null && menu.CurncyMenuItem != null ? menu.CurncyMenuItem : defaultMenu.CurncyMenuItem);
                }
            }
            catch (SmartTagRequestException sre)
            {
                // Only SmartTagRequestException is caught and logged; any other exception
                // propagates to the caller.
                LOGGER.ErrorException("exception during smart tag menu retrieval", sre);
            }

            return result;
        }

        private static bool Matches(string yellowKey, Util.Api.DataTypes.MARKETSECTOR marketSector)
        {
            // Both sides are lowercased, so "equity" matches EQUITY; a null tag throws here and is
            // not caught above.
            return (yellowKey.ToLower() == YellowKeyListAdapter.ToString(marketSector).ToLower());
        }

        // result string should have the form 1|abc|xyz
        private static string Encode(int screenNumber, string[] menuConfig)
        {
            // For example, screen 2 with items a and b gives "2|a|b", and an empty array gives
            // just "2"; null falls back to MENU_NOT_AVAIL.
            if (menuConfig != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(screenNumber);
                foreach (string x in menuConfig)
                {
                    sb.Append("|");
                    sb.Append(x);
                }
                return sb.ToString();
            }
            else
            {
                return MENU_NOT_AVAIL;
            }
        }

        public static string EncloseYellowKey(string source)
        {
            // Matches whitespace followed by a sector name ending at a word boundary. M-Mkt comes
            // first, then each Market name, and the name is captured as yk.
            string regex = @"\s(?<yk>M-Mkt)\b";

            if (String.IsNullOrEmpty(source))
                return String.Empty;

            foreach (string key in Enum.GetNames(typeof(Market)))
            {
                regex += @"|\s(?<yk>" + key + @")\b";
            }

            Regex r = new Regex(regex,
                    RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);

            // For example, "IBM Equity" becomes "IBM <Equity>": the leading space stays, and the
            // name keeps the casing it had in the input.
            string s = r.Replace(source, @" <${yk}>");

            // string.Replace is case-sensitive, so only this exact casing becomes Crncy; a
            // bracketed "curncy" is left as it is.
            if (s.Contains("<Curncy>"))
            {
                s = s.Replace("<Curncy>", "<Crncy>");
            }

            // Replaces every occurrence with this exact casing, whether bracketed or not.
            s = s.Replace("M-Mkt", "Mmkt");

            // Removes every occurrence of these two markers with this exact casing, anywhere in
            // the text.
            s = s.Replace("@EXCH", "");
            s = s.Replace("@BFV", "");
            return s;
        }
    }
}
