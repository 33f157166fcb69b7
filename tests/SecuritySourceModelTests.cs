/*
 * Checks that the security-source model builds one ordered key/value list, two picker entries
 * followed by six other source keys, and that choosing a source raises SourceUpdated with the new
 * key and sets IsSourceUpdated.
 */
using System.Linq;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class SecuritySourceModelTests
    {
        [Fact]
        public void SecuritySourceListCombinesIndexSpreadsheetAndBlissEntries()
        {
            var model = new SecuritySourceModel("LP");
            var list = model.SecuritySourceList;
            // The key order is asserted as a whole, so inserting or moving an entry breaks this
            // test even when every entry is still present.
            Assert.Equal(
                new[] { "IndexSecurityPickerControl", "SecuritySourceRangePicker", "LP", "NW", "PORTFOLIO", "LIST", "EQS", "EMS" },
                list.Select(entry => entry.Key).ToArray());
            Assert.StartsWith("MXWO Index, SPX Index", list[0].Value);
            Assert.Equal("Active open Workbook Workspace", list[1].Value);
            Assert.Equal("Office.Tools.Export.BlissInitial", list[2].Value);
            Assert.Equal("OfficeTools2007.AddInBlissEMS.OnInitialStartup", list[7].Value);
        }

        [Fact]
        public void SourceUpdatedFiresOnAChange()
        {
            var model = new SecuritySourceModel("LP");
            string updated = null;
            model.SourceUpdated += source => updated = source;
            model.SelectedSource = "EQS";
            Assert.Equal("EQS", updated);
            Assert.True(model.IsSourceUpdated);
        }
    }
}
