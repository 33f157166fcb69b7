using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Web.Services.Protocols;
using Talrotro.OfficeTools.DataModel.DbgService;
using Talrotro.StandIn;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
#pragma warning disable 618 // the requestor is obsolete, and still what the add-in calls
    public class DbgTemplateListRequestorTests : IDisposable
    {
        /// <summary>
        /// Saved so Dispose can put back whatever port the process had before.
        /// </summary>
        private readonly string oldPort = Environment.GetEnvironmentVariable("TALROTRO_SC_PORT");
        private readonly StandInServer server = StandInServer.Start();

        public DbgTemplateListRequestorTests()
        {
            // The port is set per instance, and xUnit builds a new instance for each test, so
            // every test talks to its own server.
            Environment.SetEnvironmentVariable("TALROTRO_SC_PORT", server.Port.ToString());
        }

        public void Dispose()
        {
            server.Dispose();
            // A null old value removes the variable again.
            Environment.SetEnvironmentVariable("TALROTRO_SC_PORT", oldPort);
        }

        /// <summary>
        /// Runs a test in an AppDomain of its own: under Mono a SOAP call made in a test's AppDomain turns that
        /// domain's config reading over to web.config, which would hide the tests' config from the tests after it.
        /// </summary>
        private static void InOwnDomain(CrossAppDomainDelegate test)
        {
            // Passing the current setup gives the new domain the same base directory and config
            // file as the tests.
            AppDomain domain = AppDomain.CreateDomain("DBG template list", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(test);
            }
            finally
            {
                // Unloading in finally drops the domain and the config state the SOAP call
                // changed, even when an assertion inside fails.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void RequestTemplatesFillsTheModelWithTheEnglishList()
        {
            InOwnDomain(() =>
            {
                var model = new DbgTemplateHeirarchy();
                // The model gets an Equity category with a Fundamentals subcategory beforehand.
                // Filing puts templates only into categories that already exist.
                var equity = new DbgTemplateCategory("Equity");
                equity.SubCategories.Add("Fundamentals", new DbgTemplateCategory("Fundamentals"));
                model.Categories.Add("Equity", equity);

                new DbgTemplateListRequestor().RequestTemplates(model, new CultureInfo("en-US"));

                // Templates come back in the list's order, and names keep their case.
                Assert.Equal(new[] { "FA_HISTORY", "Credit_Equity", "YIELD_CURVES" }, model.Templates.Select(t => t.name));
                DbgTemplate credit = model.TemplatesByName["CREDIT_EQUITY"];
                Assert.Equal(1, credit.arrayIndex);
                Assert.Equal(DbgTemplateType.doc, credit.type);
                Assert.Equal(new DateTime(2013, 9, 2), credit.date);
                Assert.Equal(new[] { "Credit Analyst", "Portfolio Manager" }, credit.players);
                // Credit_Equity's Equity path has no subcategory, so sub is empty.
                Assert.Equal(new[] { "Fixed Income/Credit", "Equity/" }, credit.categories.Select(c => c.main + "/" + c.sub));
                // templates are filed under the model's categories that exist
                Assert.Equal(new[] { credit }, equity.Templates);
                // Templates[0] is FA_HISTORY, filed in the pre-built Fundamentals subcategory.
                Assert.Equal(new[] { model.Templates[0] }, equity.SubCategories["Fundamentals"].Templates);
            });
        }

        [Fact]
        public void ATemplateWithNoMarketsIsListedButFiledNowhere()
        {
            // PopulateHeirarchy takes an already parsed list and makes no SOAP call, so no
            // separate domain is needed.
            var model = new DbgTemplateHeirarchy();
            var templates = new DBGTemplates { Template = new[] { new Template { name = "NO_MARKETS", Markets = new TPath[0] } } };

            new DbgTemplateListRequestor().PopulateHeirarchy(templates, model);

            Assert.Same(model.Templates[0], model.TemplatesByName["NO_MARKETS"]);
            // A template with no markets is still listed and indexed, but it has no categories at
            // all, not an empty array.
            Assert.Null(model.Templates[0].categories);
        }

        [Fact]
        public void AnotherLanguageAsksForTheLocalizedList()
        {
            InOwnDomain(() =>
            {
                var model = new DbgTemplateHeirarchy();
                new DbgTemplateListRequestor().RequestTemplates(model, new CultureInfo("de-DE"));

                // de-DE asks for the localized list, whose titles and category names come back in
                // German.
                Assert.Equal(new[] { "Finanzhistorie", "Renditekurven" }, model.Templates.Select(t => t.title));
                Assert.Equal("Aktien", model.TemplatesByName["FA_HISTORY"].categories[0].main);
            });
        }

        [Fact]
        public void AListTheServiceLacksIsATemplateRequestException()
        {
            InOwnDomain(() =>
            {
                var ex = Assert.Throws<TemplateRequestException>(() =>
                    new DbgTemplateListRequestor().RequestTemplates(new DbgTemplateHeirarchy(), new CultureInfo("fr-FR")));
                Assert.StartsWith("CatchAll:", ex.Message);
                Assert.Contains("DbgTemplates2_fr-FR.xml", ex.Message);
                Assert.IsType<SoapException>(ex.InnerException);
            });
        }

        [Fact]
        public void NoServiceListeningIsATemplateRequestException()
        {
            // Port 0 lets the OS pick a free port. Stopping the listener right after leaves that
            // port with nothing listening.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            // Environment variables are process-wide, so the domain created below sees this port.
            // Dispose restores the original value.
            Environment.SetEnvironmentVariable("TALROTRO_SC_PORT", ((IPEndPoint)free.LocalEndpoint).Port.ToString());
            free.Stop();

            InOwnDomain(() =>
            {
                var ex = Assert.Throws<TemplateRequestException>(() =>
                    new DbgTemplateListRequestor().RequestTemplates(new DbgTemplateHeirarchy(), new CultureInfo("en-US")));
                Assert.IsType<WebException>(ex.InnerException);
            });
        }
    }
#pragma warning restore 618
}
