/*
 * Checks how DbgTemplateHeirarchy turns ids into display names and orders values by them. It uses
 * a model whose DisplayTexts maps two ids to texts.
 */
using System.Collections.Generic;
using Talrotro.OfficeTools.DataModel.DbgService;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class DbgTemplateHeirarchyTests
    {
        private static DbgTemplateHeirarchy Model()
        {
            return new DbgTemplateHeirarchy
            {
                DisplayTexts = new Dictionary<string, TemplateLibraryReferencesR>
                {
                    { "420838", new TemplateLibraryReferencesR { id = "420838", text = "Equity" } },
                    { "420840", new TemplateLibraryReferencesR { id = "420840", text = "Derivatives" } }
                }
            };
        }

        [Theory]
        [InlineData("420838", "Equity")]
        [InlineData("999", "999")]
        public void FindDisplayNameIsTheTextOfTheIdOrElseTheIdItself(string id, string expected)
        {
            Assert.Equal(expected, Model().FindDisplayName(id));
        }

        [Fact]
        public void OrderDisplaySortsTheValuesByTheirKeysDisplayText()
        {
            // The key Bonds has no display text, so it sorts by its own key. The sort keys are
            // Bonds, Derivatives and Equity, so the values come out as bonds, derivatives, equity,
            // which is not the order the dictionary was built in.
            var dict = new Dictionary<string, object> { { "420838", "equity" }, { "420840", "derivatives" }, { "Bonds", "bonds" } };
            Assert.Equal(new object[] { "bonds", "derivatives", "equity" }, Model().OrderDisplay(dict));
        }
    }
}
