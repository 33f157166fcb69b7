/*
 * Exercises FieldList's editing operations and static helpers, MnemonicOnlyField's normalising of
 * mnemonics and its equality, and the TypeConverter on a chart model's Field property. Fields are
 * built with F from a bare mnemonic and read back through Mnemonics, so assertions compare
 * mnemonic strings instead of field instances. Because equality goes by mnemonic, a freshly built
 * field can find, replace or remove one already in a list.
 */
using System.ComponentModel;
using System.Linq;
using Talrotro.OfficeTools.DataModel.Charts;
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class FieldListTests
    {
        /// <summary>
        /// The mnemonic is trimmed, upper-cased and its inner space turned into an underscore, so
        /// F("px last") and F("PX_LAST") compare equal.
        /// </summary>
        private static IField F(string mnemonic)
        {
            return new MnemonicOnlyField(mnemonic);
        }

        /// <summary>
        /// Goes through FieldList.BuildMnemonicList so the expected arrays can hold plain strings.
        /// </summary>
        private static string[] Mnemonics(IField[] fields)
        {
            return FieldList.BuildMnemonicList(fields).ToArray();
        }

        [Fact]
        public void AddReorderAndRemoveRaiseChanged()
        {
            // The handler is attached after construction, so only the three edits below are
            // counted.
            var list = new FieldList(F("px last"), F("px_open"));
            int changes = 0;
            list.Changed += (s, e) => changes++;

            list.Add(F("volume"));
            // After the Add the order is PX_LAST, PX_OPEN, VOLUME; moving index 2 to index 0 gives
            // VOLUME, PX_LAST, PX_OPEN before the removal.
            list.Reorder(2, 0);
            // Removal matches by equality, not reference: this PX_OPEN is a new instance.
            list.Remove(new[] { F("PX_OPEN") });

            Assert.Equal(new[] { "VOLUME", "PX_LAST" }, Mnemonics(list.Fields));
            Assert.Equal(3, changes);
            // Contains also goes by the normalised mnemonic, so "Volume" is found.
            Assert.True(list.Contains(F("Volume")));
        }

        [Fact]
        public void UpdateReplacesTheEqualFieldInPlace()
        {
            // The middle entry is a FakeField, so Assert.Same can tell that the equal
            // MnemonicOnlyField took its slot.
            var list = new FieldList(F("PX_OPEN"), new FakeField("PX_LAST"), F("VOLUME"));
            var replacement = F("PX_LAST");

            list.Update(replacement);
            // A field not on the list is ignored, not appended; the list keeps three entries.
            list.Update(F("NOT_LISTED"));

            Assert.Same(replacement, list.Fields[1]);
            Assert.Equal(new[] { "PX_OPEN", "PX_LAST", "VOLUME" }, Mnemonics(list.Fields));
        }

        [Fact]
        public void UnionAddsTheRightFieldsMissingFromTheLeftAndIntersectionKeepsThoseOnIt()
        {
            IField[] left = { F("A"), F("B") };

            // Union keeps the left order and appends only right fields missing from it.
            Assert.Equal(new[] { "A", "B", "C" }, Mnemonics(FieldList.Union(left, new[] { F("B"), F("C") })));
            // When nothing is added, and when the left is empty, the existing array instance
            // itself is expected back, not a copy.
            Assert.Same(left, FieldList.Union(left, new[] { F("A") }));
            Assert.Same(left, FieldList.Union(new IField[0], left));
            // Intersection follows the right array's order, B before A, and drops D, which is not
            // on the left.
            Assert.Equal(new[] { "B", "A" }, Mnemonics(FieldList.Intersection(left, new[] { F("B"), F("D"), F("A") })));
        }

        [Fact]
        public void BulkFieldsSplitFromMostRecentOnesAndTruncateKeepsFirstAndLastAroundTheFiller()
        {
            // IsBulkData marks the one field that DataSetSubset keeps and MostRecentSubset drops.
            var bulk = new FakeField("DVD_HIST") { IsBulkData = true };
            IField[] fields = { F("PX_LAST"), bulk, F("VOLUME") };

            Assert.Equal(new IField[] { bulk }, FieldList.DataSetSubset(fields));
            Assert.Equal(new[] { "PX_LAST", "VOLUME" }, Mnemonics(FieldList.MostRecentSubset(fields)));
            // Truncate keeps the first and last field with the filler between; a null filler
            // leaves just the two ends, and a single field stays alone.
            Assert.Equal(new[] { "PX_LAST", "...", "VOLUME" }, Mnemonics(FieldList.Truncate(fields, F("..."))));
            Assert.Equal(new[] { "PX_LAST", "VOLUME" }, Mnemonics(FieldList.Truncate(fields, null)));
            Assert.Equal(new[] { "PX_LAST" }, Mnemonics(FieldList.Truncate(new[] { fields[0] }, F("..."))));
        }

        [Fact]
        public void MnemonicOnlyFieldFixesUpItsMnemonicAndEqualsAnyFieldOfThatMnemonic()
        {
            var field = new MnemonicOnlyField(" px last ");

            Assert.Equal("PX_LAST", field.Mnemonic);
            // FixUpMnemonic turns null into the empty string.
            Assert.Equal("", MnemonicOnlyField.FixUpMnemonic(null));
            Assert.True(field.Equals(new FakeField("PX_LAST")));
            // The other field's lower-case mnemonic does not match the normalised PX_LAST.
            Assert.False(field.Equals(new FakeField("px_last")));
            // Inputs that normalise to the same mnemonic give the same hash code.
            Assert.Equal(field.GetHashCode(), F("Px Last").GetHashCode());
        }

        [Fact]
        public void FieldPropertyOfASingleSecurityChartConvertsFromAndToItsMnemonic()
        {
            var model = new SingleSecurityChartsModel();
            // The descriptor found through TypeDescriptor supplies the Converter and IsReadOnly
            // the asserts check.
            PropertyDescriptor property = TypeDescriptor.GetProperties(model)["Field"];
            TypeConverter converter = property.Converter;

            // The descriptor reports the property read-only, so the converted field is assigned on
            // the model directly.
            model.Field = (IField)converter.ConvertFromString("PX_LAST");

            Assert.IsType<FieldOptionsConverter>(converter);
            Assert.True(property.IsReadOnly);
            Assert.Equal("PX_LAST", model.Field.Mnemonic);
            Assert.Equal("PX_LAST", converter.ConvertToString(property.GetValue(model)));
        }
    }
}
