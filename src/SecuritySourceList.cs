namespace Talrotro.OfficeTools.DataModel
{
    using System;
    using System.Xml.XPath;
    using Talrotro.Util;
    using Talrotro.Util.Api.DataTypes;

    /// <summary>Supply a mixed list of source names and securities for security selection.</summary>
    public class SecuritySourceList
    {
        private readonly Security[] securities;
        private readonly string[] displayNames;

        /// <summary>Initializes a new instance of the <see cref="SecuritySourceList"/> class.</summary>
        public SecuritySourceList()
        {
            // The name must match the embedded manifest resource name exactly, including its
            // namespace prefix.
            using (var stream = EmbeddedResource.Open(this.GetType().Assembly, "Talrotro.OfficeTools.DataModel.Security.SecuritySourceList.xml"))
            {
                var xml = new XPathDocument(stream).CreateNavigator();

                var topLevel = xml.Select("/SecuritySources/Source");
                // Only the first Source element is read; any later Source elements are ignored.
                topLevel.MoveNext();
                var sources = topLevel.Current;

                var items = sources.Select("Item");
                var item = items.Current;
                // Count sizes both arrays, so index i in securities and displayNames refers to the
                // same Item.
                int count = items.Count;
                this.securities = new Security[count];
                this.displayNames = new string[count];
                for (int i = 0; i < count; i++)
                {
                    items.MoveNext();
                    var security = new Security(item.GetAttribute("ticker", string.Empty));
                    // XPathNavigator.GetAttribute returns an empty string, not null, when the
                    // attribute is absent.
                    string displayName = item.GetAttribute("displayName", string.Empty);
                    this.securities[i] = security;
                    this.displayNames[i] = displayName;
                }
            }
        }

        /// <summary>Gets the length.</summary>
        /// <value>The length.</value>
        public int Length
        {
            // Valid indexes for Security and DisplayName are 0 to Length - 1; others throw
            // IndexOutOfRangeException.
            get { return this.securities.Length; }
        }

        /// <summary>Returns the security at a specific index.</summary>
        /// <param name="i">Index of the security.</param>
        /// <returns>The specified security.</returns>
        public Security Security(int i)
        {
            return this.securities[i];
        }

        /// <summary>Returns the display name at a specific index.</summary>
        /// <param name="i">Index of the security.</param>
        /// <returns>The specified display name.</returns>
        public string DisplayName(int i)
        {
            return this.displayNames[i];
        }
    }
}
