/*
 * Checks how PopulateHierarchy turns a template library into a DbgTemplateHeirarchy. It covers the
 * localized library, the derivatives-only mode and the legacy TemplateLibrary. Each test builds a
 * library from the Metadata and Library helpers, populates a fresh model, and then reads back the
 * model's templates, name index, categories, players and display texts. Templates with no asset
 * class, no markets or an unparsable date show what is listed and what is filed.
 */
using System;
using System.Linq;
using Talrotro.OfficeTools.DataModel.DbgService;
using Talrotro.OfficeTools.DataModel.Xltsvsvc;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class DbgTemplateHierarchyFactoryTests
    {
        /// <summary>
        /// Asset classes, areas and roles are passed as comma-separated id lists. The other fields
        /// are derived from the name, so each template's bundle, progid and title can be told
        /// apart.
        /// </summary>
        private static templateMetadata_t Metadata(string name, string assetClasses, string areas, string roles, params string[] keywords)
        {
            return new templateMetadata_t
            {
                name = name, title = name + " title", description = name + " description", date = "2014-06-30",
                ASSET_CLASSES_LABELS_STRING = assetClasses, AOI_LABEL_STRING = areas, ROLE_LABEL_STRING = roles,
                keywords = keywords, bundleName = name + ".bundle", bundleVersion = "1.2", progid = "Templates." + name, imageid = 12, version = 4
            };
        }

        /// <summary>
        /// The library labels two asset classes and two roles. Its four templates cover these
        /// cases: a name with a trailing space, a keyword with \20 escapes, a role id with no label
        /// (7009), templates in two asset classes, and the DLIB keyword on both a derivatives and
        /// an equity template.
        /// </summary>
        private static localizedTemplateMetadata_t Library()
        {
            return new localizedTemplateMetadata_t
            {
                assetClassLabels = new[]
                {
                    new labelReference_t { id = "420838", text = "Equity" },
                    new labelReference_t { id = "420840", text = "Derivatives" }
                },
                roleLabels = new[]
                {
                    new labelReference_t { id = "7001", text = "Portfolio Manager" },
                    new labelReference_t { id = "7002", text = "Equity Analyst" }
                },
                templateMetadata = new[]
                {
                    Metadata("eq_val ", "420838", "510, 511", "7001, 7002", "discounted\\20cash\\20flow", "DCF"),
                    Metadata("OPT_VOL", "420838, 420840", "512", "7001, 7009", "DLIB", "options"),
                    Metadata("SWAPS", "420840", "513", "7002", "swaps"),
                    Metadata("EQ_DLIB", "420838", "514", "7002", "DLIB")
                }
            };
        }

        [Fact]
        public void PopulateHierarchyBuildsTheTemplateLibrary()
        {
            var model = new DbgTemplateHeirarchy();
            DbgTemplateHierarchyFactory.PopulateHierarchy(Library(), model);

            Assert.Equal("Derivatives", model.FindDisplayName("420840"));
            // Templates keeps the library's order and the names exactly as given, trailing space
            // included.
            Assert.Equal(new[] { "eq_val ", "OPT_VOL", "SWAPS", "EQ_DLIB" }, model.Templates.Select(t => t.name));
            // The lookup key EQ_VAL finds the template named "eq_val ", so TemplatesByName is
            // keyed by a trimmed, upper-cased name.
            DbgTemplate valuation = model.TemplatesByName["EQ_VAL"];
            Assert.Equal(new DateTime(2014, 6, 30), valuation.date);
            // Each \20 in a keyword becomes a space; keywords without it pass through unchanged.
            Assert.Equal(new[] { "discounted cash flow", "DCF" }, valuation.keywords);
            // Each category pairs the template's first asset class with one of its areas: 420838
            // with 510, then 420838 with 511.
            Assert.Equal(new[] { "420838/510", "420838/511" }, valuation.categories.Select(c => c.main + "/" + c.sub));
            Assert.Equal(new[] { "Portfolio Manager", "Equity Analyst" }, valuation.players);
            Assert.Equal(DbgTemplateType.xls, valuation.type);
            Assert.Equal("4", valuation.version);
            Assert.Equal(new[] { ModelType.BBGR }, valuation.modelTypes);
            Assert.Equal("eq_val .bundle", valuation.bundleName);

            Assert.Equal(new[] { "420838", "420840" }, model.Categories.Keys);
            // OPT_VOL lists 420838 first, so its area 512 lands here beside eq_val's 510 and 511
            // and EQ_DLIB's 514.
            Assert.Equal(new[] { "510", "511", "512", "514" }, model.Categories["420838"].SubCategories.Keys);
            Assert.Equal(new[] { valuation }, model.Categories["420838"].SubCategories["511"].Templates);
            // a template is filed under its first asset class only
            Assert.Equal(new[] { "513" }, model.Categories["420840"].SubCategories.Keys);
            // In this mode templates are filed only in subcategories, never directly under the
            // asset class.
            Assert.Empty(model.Categories["420838"].Templates);
            // a role the library has no label for stays its id
            Assert.Equal(new[] { "Portfolio Manager", "Equity Analyst", "7009" }, model.Players.Keys);
        }

        [Fact]
        public void DerivTemplatesAreTheDlibTemplatesOfTheDerivativesFiledByAreaOfInterest()
        {
            var model = new DbgTemplateHeirarchy();
            // The third argument keeps only templates with the DLIB keyword and the derivatives
            // class 420840. EQ_DLIB has DLIB but is equity only, and SWAPS is derivatives without
            // DLIB, so only OPT_VOL remains.
            DbgTemplateHierarchyFactory.PopulateHierarchy(Library(), model, true);

            DbgTemplate options = Assert.Single(model.Templates);
            Assert.Equal("OPT_VOL", options.name);
            // arrayIndex is the position in the filtered list, so it is 0 even though OPT_VOL was
            // second in the library.
            Assert.Equal(0, options.arrayIndex);
            // In this mode categories are keyed by area of interest, with templates filed directly
            // and no subcategories.
            Assert.Equal(new[] { "512" }, model.Categories.Keys);
            Assert.Equal(new[] { options }, model.Categories["512"].Templates);
            Assert.Empty(model.Categories["512"].SubCategories);
        }

        [Fact]
        public void ATemplateWithoutAnAssetClassOrWithBadDataIsListedButFiledNowhere()
        {
            localizedTemplateMetadata_t library = Library();
            templateMetadata_t badDate = Metadata("BAD_DATE", "420838", "516", "7002");
            badDate.date = "someday";
            // NO_CLASS has an empty asset class list, and BAD_DATE has a date that cannot be
            // parsed.
            library.templateMetadata = new[] { Metadata("NO_CLASS", "", "515", "7001"), badDate, library.templateMetadata[0] };
            var model = new DbgTemplateHeirarchy();
            DbgTemplateHierarchyFactory.PopulateHierarchy(library, model);

            // All three templates are still listed, bad data included.
            Assert.Equal(3, model.Templates.Length);
            // BAD_DATE is left out of the name index, while NO_CLASS is indexed even though it is
            // filed nowhere.
            Assert.Equal(new[] { "NO_CLASS", "EQ_VAL" }, model.TemplatesByName.Keys);
            // Neither BAD_DATE's area 516 nor NO_CLASS's 515 becomes a subcategory; only eq_val's
            // areas remain.
            Assert.Equal(new[] { "510", "511" }, model.Categories["420838"].SubCategories.Keys);
            Assert.Equal(new[] { "Portfolio Manager", "Equity Analyst" }, model.Players.Keys);
        }

        [Fact]
        public void PopulateHierarchyBuildsTheLegacyLibrary()
        {
            // In the legacy library each Markets path has the main category first and an optional
            // subcategory after it. References supplies the display texts.
            var library = new TemplateLibrary
            {
                References = new TemplateLibraryReferences
                {
                    R = new[] { new TemplateLibraryReferencesR { id = "FI", text = "Fixed Income" } }
                },
                DBGTemplates = new[]
                {
                    new Template
                    {
                        name = "Credit_Equity", type = TemplateType.doc, date = new DateTime(2013, 9, 2), Keywords = new[] { "spreads" },
                        Markets = new[] { new TPath { F = new[] { "FI", "Credit" } }, new TPath { F = new[] { "Equity" } } },
                        Players = new[] { "Credit Analyst" }, ModelTypes = new[] { ModelType.BBGR }, progid = "Templates.CreditEquity"
                    },
                    new Template
                    {
                        name = "YIELD_CURVES", type = TemplateType.htm,
                        Markets = new[] { new TPath { F = new[] { "FI", "Rates" } } }, Players = new[] { "Credit Analyst", "Portfolio Manager" }
                    },
                    // no markets: listed, filed nowhere
                    new Template { name = "NO_MARKETS", Markets = new TPath[0], Players = new[] { "Credit Analyst" } }
                }
            };
            var model = new DbgTemplateHeirarchy();
            DbgTemplateHierarchyFactory.PopulateHierarchy(library, model);

            Assert.Equal("Fixed Income", model.FindDisplayName("FI"));
            DbgTemplate credit = model.TemplatesByName["CREDIT_EQUITY"];
            Assert.Equal(DbgTemplateType.doc, credit.type);
            Assert.Equal(new[] { "spreads" }, credit.keywords);
            // A legacy template with no Keywords gets an empty keyword list.
            Assert.Empty(model.TemplatesByName["YIELD_CURVES"].keywords);
            Assert.Equal(new[] { "FI", "Equity" }, model.Categories.Keys);
            // A one-element path such as Equity files the template directly under the main
            // category.
            Assert.Equal(new[] { credit }, model.Categories["Equity"].Templates);
            Assert.Equal(new[] { "Credit", "Rates" }, model.Categories["FI"].SubCategories.Keys);
            // Templates[1] is YIELD_CURVES, the second template in the library.
            Assert.Equal(new[] { model.Templates[1] }, model.Categories["FI"].SubCategories["Rates"].Templates);
            // Legacy players are already names; each one appears once, in first-seen order.
            Assert.Equal(new[] { "Credit Analyst", "Portfolio Manager" }, model.Players.Keys);
        }
    }
}
