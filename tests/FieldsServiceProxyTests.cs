/*
 * Drives the fields service proxy end to end: a test starts HfnStandIn, gets a proxy from
 * FieldServiceProxyFactory and calls a Begin/End pair, blocking on the async wait handle between
 * the two calls. Responses are reduced to arrays of mnemonics for comparison. Configuration tests
 * vary one setting through ConfigVariant, create a Host from it and read back what Trace received
 * during the lookup. The last test reads the three configuration sections directly and starts no
 * HfnStandIn.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using Talrotro.Api.FieldsProxy;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class FieldsServiceProxyTests
    {
        /// <summary>Looks the mnemonics up as the add-in does: Begin, wait for completion, End.</summary>
        public static FieldsServiceDesktopResponse LookUp(IFieldsServiceProxy proxy, params string[] mnemonics)
        {
            // The two nulls are the async callback and state; the wait handle is used instead of a
            // callback.
            return proxy.EndFieldsLookup(Completed(proxy.BeginFieldsLookup(new FieldLookupSpecification { Mnemonics = mnemonics }, null, null)));
        }

        private static IAsyncResult Completed(IAsyncResult ar)
        {
            // The result of the wait is ignored, so End is reached after at most 30 seconds
            // whether or not the lookup finished.
            ar.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(30));
            return ar;
        }

        private static string[] Mnemonics(FieldsServiceDesktopResponse response)
        {
            // A response without Fields gives an empty array, so a failing test reports a mismatch
            // instead of throwing.
            return (response.Fields ?? new FieldsSearchResponseInfo[0]).Select(f => f.Identity.Mnemonic).ToArray();
        }

        /// <summary>Gets a proxy in a host with another config file, looks a field up and keeps what was logged.</summary>
        public class Host : MarshalByRefObject
        {
            /// <summary>
            /// Assigned in the finally block, so the trace text is kept even when the lookup
            /// throws.
            /// </summary>
            public string Log { get; private set; }

            /// <summary>
            /// isTsapiWizard goes straight to the factory; the tests pair true with the TS section
            /// and false with the plain section.
            /// </summary>
            public string[] LookUp(bool isTsapiWizard, string mnemonic)
            {
                var log = new StringWriter();
                var listener = new TextWriterTraceListener(log);
                // Trace.Listeners is shared by the whole AppDomain, so the listener is removed in
                // finally to stop capturing once this lookup ends.
                Trace.Listeners.Add(listener);
                try
                {
                    using (var proxy = FieldServiceProxyFactory.GetFieldsServiceProxy(isTsapiWizard))
                        return Mnemonics(FieldsServiceProxyTests.LookUp(proxy, mnemonic));
                }
                finally
                {
                    Trace.Listeners.Remove(listener);
                    // Flushing before reading moves any buffered output into the StringWriter.
                    listener.Flush();
                    Log = log.ToString();
                }
            }
        }

        [Fact]
        public void FieldsLookupReachesTheFieldsService()
        {
            // The using blocks unwind in reverse, so the proxy is disposed before HfnStandIn.
            using (new HfnStandIn())
            using (var proxy = FieldServiceProxyFactory.GetFieldsServiceProxy())
            {
                var response = LookUp(proxy, "PX_LAST", "NAME");

                Assert.Equal(new[] { "PX_LAST", "NAME" }, Mnemonics(response));
                // Fields come back in the requested order, and Definition carries the field's
                // description.
                Assert.Equal("Last Price", response.Fields[0].Identity.Definition);
            }
        }

        [Fact]
        public void CategorySearchAnswersTheCategorysFieldsAndTheCategories()
        {
            using (new HfnStandIn())
            using (var proxy = FieldServiceProxyFactory.GetFieldsServiceProxy())
            {
                // The lower-case category still finds the three dividend fields, and Categories
                // lists every category, not only the one asked for.
                var ar = proxy.BeginCategorySearch(new CategorySearchSpecification { Category = "dividends" }, null, null);
                var response = proxy.EndCategorySearch(Completed(ar));

                Assert.Equal(new[] { "DVD_HIST", "DVD_START_DT", "DVD_END_DT" }, Mnemonics(response));
                Assert.Equal(new[] { "Pricing", "Descriptive", "Market Activity", "Estimates", "Dividends" }, response.Categories);
            }
        }

        [Fact]
        public void FieldsSearchMatchesMnemonicsAndDescriptions()
        {
            using (new HfnStandIn())
            using (var proxy = FieldServiceProxyFactory.GetFieldsServiceProxy(true))
            {
                // Both searches ignore case: "crncy" finds the two mnemonics containing it, while
                // "price" finds fields by their descriptions.
                var byMnemonic = proxy.EndFieldsSearch(Completed(proxy.BeginFieldsSearch(new FieldsSearchSpecification { SearchText = "crncy" }, null, null)));
                var byDescription = proxy.EndFieldsSearch(Completed(proxy.BeginFieldsSearch(new FieldsSearchSpecification { SearchText = "price" }, null, null)));

                Assert.Equal(new[] { "CRNCY", "EQY_FUND_CRNCY" }, Mnemonics(byMnemonic));
                Assert.Equal(new[] { "PX_LAST", "PX_OPEN" }, Mnemonics(byDescription));
            }
        }

        [Fact]
        public void LookupAnswersObsoleteAndDifferentlyCasedMnemonicsWithTheRequestedOne()
        {
            using (new HfnStandIn())
            using (var proxy = FieldServiceProxyFactory.GetFieldsServiceProxy())
            {
                // Four mnemonics go in and three fields come out: NO_SUCH_FIELD is dropped,
                // MKT_CAP is answered as CUR_MKT_CAP and px_open as PX_OPEN.
                var response = LookUp(proxy, "MKT_CAP", "px_open", "NO_SUCH_FIELD", "NAME");

                Assert.Equal(new[] { "CUR_MKT_CAP", "PX_OPEN", "NAME" }, Mnemonics(response));
                // RequestedMnemonic holds what was asked for when it differs from the answer, and
                // is null for NAME, which matched as asked.
                Assert.Equal(new[] { "MKT_CAP", "px_open", null }, response.Fields.Select(f => f.Identity.RequestedMnemonic));
            }
        }

        [Fact]
        public void BadRouterIsLoggedAndTheProxyStillWorks()
        {
            using (new HfnStandIn())
            using (var config = new ConfigVariant("TSFieldsServiceProxyConfiguration", "FieldsServiceProxyBASRouter", "Gamma"))
            {
                var host = config.Create<Host>();

                Assert.Equal(new[] { "NAME" }, host.LookUp(true, "NAME"));
                Assert.Contains("Failed to read data from the configuration file", host.Log);
                Assert.Contains("Gamma", host.Log);
            }
        }

        [Fact]
        public void ServiceNameComesFromTheSection()
        {
            // Only the plain section's service name is changed, and the lookup then fails with
            // WebException, so the name is taken from that section.
            using (new HfnStandIn())
            using (var config = new ConfigVariant("FieldsServiceProxyConfiguration", "FieldsServiceProxyBASServiceName", "nosuchsvc"))
                Assert.Throws<WebException>(() => config.Create<Host>().LookUp(false, "NAME"));
        }

        [Fact]
        public void EachSectionHasItsOwnSettings()
        {
            // The two proxy sections differ in their minor version, and the favorites section
            // carries its own request timeout.
            Assert.Equal("3", FieldServiceConfig.GetFieldsServiceProxyConfiguration()["FieldsServiceProxyBASServiceVersionMinor"]);
            Assert.Equal("4", FieldServiceConfig.GetTsFieldsServiceProxyConfiguration()["FieldsServiceProxyBASServiceVersionMinor"]);
            Assert.Equal("10000", FieldServiceConfig.GetFavoriteFieldsServiceProxyConfiguration()["FieldsServiceProxyRequestTimeout"]);
        }
    }
}
