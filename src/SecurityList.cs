namespace Talrotro.OfficeTools.DataModel
{
    using Talrotro.Util.Api.DataTypes;
    using System;
    using System.Collections.Generic;

    /// <summary>Encapsulates a list of securities.</summary>
    public class SecurityList : ISelectedSecurityModel, IReorder
    {
        /// <summary>List of securities.</summary>
        private readonly List<Security> securities;

        /// <summary>Initializes a new instance of the <see cref="SecurityList"/> class.</summary>
        /// <param name="securites">Array of securities.</param>
        public SecurityList(string[] securites)
            : this(Array.ConvertAll(securites, ToSecurity))
        {
            if (securities == null)
                throw new ArgumentNullException();
        }

        /// <summary>Initializes a new instance of the <see cref="SecurityList"/> class.</summary>
        /// <param name="securities">List of <see cref="Security"/>.</param>
        public SecurityList(params Security[] securities)
        {
            if (securities == null)
                throw new ArgumentNullException();

            // Null entries are rejected up front so later members can dereference each security
            // without checks.
            if (Array.Exists(securities, test => test == null))
                throw new ArgumentNullException();

            // The array is copied, so later changes to the caller's array do not reach this list.
            this.securities = new List<Security>(securities);
        }

        /// <summary>Gets the market sector union.</summary>
        /// <value>The market sector union.</value>
        public MARKETSECTOR[] MarketSectorUnion
        {
            get
            {
                // Duplicates are dropped and first-seen order is kept: sectors [Equity, Govt,
                // Equity] give [Equity, Govt].
                var union = new List<MARKETSECTOR>();
                for (int i = 0; i < this.securities.Count; i++)
                {
                    MARKETSECTOR current = this.securities[i].MarketSector;
                    if (!union.Contains(current))
                        union.Add(current);
                }

                return union.ToArray();
            }
        }

        /// <summary>Determines whether the list is empty.</summary>
        /// <returns>A value indicating whether the list is empty.</returns>
        public bool Empty()
        {
            return this.securities.Count == 0;
        }

        /// <summary>Truncate the first and last securities from the array.</summary>
        /// <param name="securities">The securities.</param>
        /// <param name="filler">The filler.</param>
        /// <returns>Result of truncation.</returns>
        public static string[] Truncate(Security[] securities, string filler)
        {
            string[] mnemonics = BuildMnemonicList(securities);

            const int ArrayMinimumCountToTruncate = 2;
            // Only lists longer than two are shortened. Example: [A, B, C, D] with filler "..."
            // gives [A, ..., D], and a null filler gives [A, D]. Two or fewer mnemonics come back
            // unchanged.
            if (mnemonics.Length > ArrayMinimumCountToTruncate)
            {
                var truncatedList = new List<string>();

                truncatedList.Add(mnemonics[0]);
                if (filler != null)
                    truncatedList.Add(filler);
                truncatedList.Add(mnemonics[mnemonics.Length - 1]);

                mnemonics = truncatedList.ToArray();
            }

            return mnemonics;
        }

        /// <summary>Builds the mnemonic list.</summary>
        /// <param name="securities">The securities.</param>
        /// <returns>List of results for the securities.</returns>
        public static string[] BuildMnemonicList(Security[] securities)
        {
            int count = securities.Length;
            var mnemonics = new string[count];
            for (int i = 0; i < count; i++)
                mnemonics[i] = BuildMnemonic(securities[i]);

            return mnemonics;
        }

        /// <summary>Build a display mnemonic for the security.</summary>
        /// <param name="security">The security.</param>
        /// <returns>Results of building mnemonic.</returns>
        public static string BuildMnemonic(Security security)
        {
            // The GRNCY qualifier is left off, and any other qualifier is appended after a space
            // using its enum name.
            return security.DisplayName + (security.Qualifier == QUALIFIER.GRNCY ? string.Empty : " " + security.Qualifier.ToString());
        }

        #region ISelectedSecurityModel Members

        /// <summary>Selected security changed event.</summary>
        public event EventHandler Changed;

        /// <summary>Gets the selected securities.</summary>
        /// <value>The securities.</value>
        public Security[] Securities
        {
            // Returns a copy, so callers can change the list only through Add, Remove or Reorder.
            get { return this.securities.ToArray(); }
        }

        /// <summary>Add a security.</summary>
        /// <param name="security">The security.</param>
        public void Add(Security security)
        {
            // A security already present is ignored without raising Changed, and presence follows
            // Security equality.
            if (this.securities.Contains(security))
                return;

            this.securities.Add(security);
            this.OnChanged();
        }

        /// <summary>Remove the given securities.</summary>
        /// <param name="securitiesToRemove">The securities to remove.</param>
        public void Remove(params Security[] securitiesToRemove)
        {
            for (int i = 0; i < securitiesToRemove.Length; i++)
                this.securities.Remove(securitiesToRemove[i]);

            // Changed is raised even when none of the given securities were in the list.
            this.OnChanged();
        }

        #endregion

        #region IReorder Members

        /// <summary>Reorder the item to a new location.</summary>
        /// <param name="sourceIndex">Index of the source.</param>
        /// <param name="targetIndex">Index of the target.</param>
        public void Reorder(int sourceIndex, int targetIndex)
        {
            Security security = this.securities[sourceIndex];
            // targetIndex counts positions after removal: moving 0 to 2 in [A, B, C, D] gives [B,
            // C, A, D]. If Insert then throws, the security stays removed and Changed is not
            // raised.
            this.securities.RemoveAt(sourceIndex);
            this.securities.Insert(targetIndex, security);
            this.OnChanged();
        }

        #endregion

        /// <summary>Convert a string name of a security to the type Security.</summary>
        /// <param name="securityName">Name of the security.</param>
        /// <returns>Converted security.</returns>
        private static Security ToSecurity(string securityName)
        {
            return new Security(securityName);
        }

        /// <summary>Called when the list has changed.</summary>
        private void OnChanged()
        {
            if (this.Changed != null)
                this.Changed(this, new EventArgs());
        }
    }
}
