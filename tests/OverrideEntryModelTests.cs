/*
 * Checks how an override entry model keeps as reactive only the fields that have overridable
 * fields in the metadata. It holds override values and flags for each reactive field and offers a
 * multicast entry that writes to all of them. A joined lookup stands in a conflict marker where
 * they disagree. Further cases cover merging into a new field list, excluding overridables, the
 * lookup with no overrides, and filtering overridables by the market sectors of the selected
 * securities. The metadata is a plain dictionary so each case states its mapping directly.
 */
using System;
using System.Collections.Generic;
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class OverrideEntryModelTests
    {
        private static readonly IField Eps = new MnemonicOnlyField("BEST_EPS");
        private static readonly IField Sales = new MnemonicOnlyField("BEST_SALES");
        private static readonly IField Name = new MnemonicOnlyField("NAME");
        private static readonly IField Period = new MnemonicOnlyField("BEST_FPERIOD_OVERRIDE");
        private static readonly IField Currency = new MnemonicOnlyField("EQY_FUND_CRNCY");

        /// <summary>Each reactive field's overridable fields, as the field metadata gives them.</summary>
        private class Metadata : Dictionary<IField, IField[]>, IOverrideMetadata
        {
            /// <summary>
            /// An unknown reactive field gets an empty array, which is how a field such as Name
            /// ends up not reactive.
            /// </summary>
            public IField[] LookupOverridableFields(IField reactiveField)
            {
                IField[] found;
                return TryGetValue(reactiveField, out found) ? found : new IField[0];
            }
        }

        private static Metadata Estimates()
        {
            // Eps can be overridden by Period and Currency, Sales only by Period.
            return new Metadata { { Eps, new[] { Period, Currency } }, { Sales, new[] { Period } } };
        }

        [Fact]
        public void AnOverrideEnteredOnceReachesEveryReactiveFieldItApplies()
        {
            // Name has no overridable fields, so it is left out of ReactiveFields.
            var model = new OverrideEntryModel(new[] { Name, Eps, Sales }, Estimates());

            IOverrideEntry all = model.GetMulticastEntry();
            all.SetOverridden(Period, true);
            all[Period] = "1BF";

            Assert.Equal(new[] { Eps, Sales }, model.ReactiveFields);
            // The overridables are the union in first-seen order: Period and Currency from Eps,
            // with the Period from Sales already present.
            Assert.Equal(new[] { Period, Currency }, model.OverridableFields);
            Assert.Equal("1BF", model.GetReactiveFieldLookup(Sales)[Period]);
            Assert.Equal(new[] { Period }, model.GetReactiveFieldLookup(Eps).Overridden);
            // Both reactive fields hold "1BF", so the joined lookup gives the value rather than
            // the "#MIXED" marker.
            Assert.Equal("1BF", model.GetJoinedLookup("#MIXED")[Period]);
        }

        [Fact]
        public void JoinedLookupGivesTheConflictValueWhenReactiveFieldsDisagreeAndQuotesTimes()
        {
            var model = new OverrideEntryModel(new[] { Eps, Sales }, Estimates());
            model.GetReactiveFieldEntry(Eps)[Period] = "1BF";
            model.GetReactiveFieldEntry(Sales)[Period] = "2BF";
            // Only Sales carries the flag, yet the joined Overridden below lists Period, so a flag
            // on any reactive field is enough.
            model.GetReactiveFieldEntry(Sales).SetOverridden(Period, true);
            // Only Eps has Currency among its overridables, so the multicast write lands on Eps
            // alone.
            model.GetMulticastEntry()[Currency] = "16:30";

            IOverrideLookup joined = model.GetJoinedLookup("#MIXED");

            Assert.Equal("#MIXED", joined[Period]);
            // The differing Period values give the marker, and the joined lookup gives the
            // time-like value with a leading apostrophe.
            Assert.Equal("'16:30", joined[Currency]);
            Assert.Equal(new[] { Period }, joined.Overridden);
        }

        [Fact]
        public void ClearingAnOverrideDropsItsValueAndAFieldThatIsNotReactiveHasNoEntry()
        {
            var model = new OverrideEntryModel(new[] { Name, Eps }, Estimates());
            IOverrideEntry entry = model.GetReactiveFieldEntry(Eps);
            entry.SetOverridden(Currency, true);
            entry[Currency] = "EUR";

            // Clearing the flag also drops the stored value, so the lookup then gives null.
            entry.SetOverridden(Currency, false);

            Assert.Empty(model.GetReactiveFieldLookup(Eps).Overridden);
            Assert.Null(model.GetReactiveFieldLookup(Eps)[Currency]);
            // Asking for the entry of a non-reactive field throws instead of returning an empty
            // entry.
            Assert.Throws<ArgumentOutOfRangeException>(() => model.GetReactiveFieldEntry(Name));
        }

        [Fact]
        public void MergeKeepsTheOverridesOfTheFieldsBothModelsShare()
        {
            var original = new OverrideEntryModel(new[] { Eps, Sales }, Estimates());
            IOverrideEntry eps = original.GetReactiveFieldEntry(Eps);
            eps.SetOverridden(Period, true);
            eps[Period] = "1BF";
            eps[Currency] = "USD";
            IField revenue = new MnemonicOnlyField("SALES_REV_TURN");
            Metadata metadata = Estimates();
            metadata[revenue] = new[] { Period, new MnemonicOnlyField("SPREAD_OVERRIDE") };

            // Eps, shared by both lists, keeps its flag and both values, including the Currency
            // value set without a flag. The new revenue field starts empty, and Sales is dropped.
            OverrideEntryModel merged = OverrideEntryModel.Merge(original, new[] { Eps, revenue }, metadata);

            Assert.Equal(new[] { Period }, merged.GetReactiveFieldLookup(Eps).Overridden);
            Assert.Equal("1BF", merged.GetReactiveFieldLookup(Eps)[Period]);
            Assert.Equal("USD", merged.GetReactiveFieldLookup(Eps)[Currency]);
            Assert.Null(merged.GetReactiveFieldLookup(revenue)[Period]);
        }

        [Fact]
        public void ExcludedFieldsAreNotOverridableAndLookupNoneHasNoOverrides()
        {
            var none = new OverrideLookupNone();

            // The exclude wrapper removes Currency from the list Eps would otherwise get.
            Assert.Equal(new[] { Period }, new OverrideMetadataExclude(Estimates(), new[] { Currency }).LookupOverridableFields(Eps));
            Assert.Empty(none.Overridden);
            // The lookup with no overrides has an empty Overridden list, and asking it for any
            // value throws.
            Assert.Throws<InvalidOperationException>(() => none[Period]);
        }

        [Fact]
        public void YellowKeyFilterKeepsTheOverridablesValidForOneOfTheKeys()
        {
            var equity = new MarketField("EQY_ONLY", FieldMarketApplicabilityMask.EQUITY);
            var govt = new MarketField("GOVT_ONLY", FieldMarketApplicabilityMask.GOVERNMENT);
            var both = new MarketField("BOTH", FieldMarketApplicabilityMask.EQUITY | FieldMarketApplicabilityMask.GOVERNMENT);
            var muni = new MarketField("MUNI_ONLY", FieldMarketApplicabilityMask.MUNICIPAL);
            var moneyMarket = new MarketField("MMKT_ONLY", FieldMarketApplicabilityMask.MONEY_MKT);
            var metadata = new Metadata { { Eps, new IField[] { equity, govt, both, muni, moneyMarket } } };

            var ibm = new Security("IBM US Equity");

            // IBM's equity key keeps the fields whose mask includes equity. With a Govt security
            // added, fields valid for either key are kept.
            Assert.Equal(new IField[] { equity, both }, Filter(metadata, ibm).LookupOverridableFields(Eps));
            Assert.Equal(new IField[] { equity, govt, both }, Filter(metadata, ibm, new Security("T 2 05/15/30 Govt")).LookupOverridableFields(Eps));
            Assert.Equal(new IField[] { muni }, Filter(metadata, new Security("NYC 5 06/01/35 Muni")).LookupOverridableFields(Eps));
            Assert.Equal(new IField[] { moneyMarket }, Filter(metadata, new Security("GE CP 03/01/27 M-Mkt")).LookupOverridableFields(Eps));
        }

        /// <summary>As the add-in does: the yellow keys of the selected securities.</summary>
        private static OverrideMetadataYellowKeyFilter Filter(IOverrideMetadata metadata, params Security[] securities)
        {
            // Builds the filter from the union of the securities' market sectors, wrapped as a
            // yellow-key list.
            return new OverrideMetadataYellowKeyFilter(metadata, new YellowKeyListAdapter(new SecurityList(securities).MarketSectorUnion));
        }

        /// <summary>A field valid for the markets of its mask.</summary>
        private class MarketField : MnemonicOnlyField, IField
        {
            /// <summary>
            /// Bit mask of the markets this field is valid for.
            /// </summary>
            private readonly FieldMarketApplicabilityMask markets;

            public MarketField(string mnemonic, FieldMarketApplicabilityMask markets) : base(mnemonic)
            {
                this.markets = markets;
            }

            /// <summary>
            /// Because the class lists IField again, the interface maps IsMarketValid to this
            /// hiding method. Calls through IField therefore get the mask test, not the base's.
            /// </summary>
            public new bool IsMarketValid(FieldMarketApplicabilityMask market)
            {
                // Valid when the masks share any bit, so BOTH passes for both the equity and
                // government masks.
                return (markets & market) != 0;
            }
        }
    }
}
