/*
 * Checks ServiceInformation.HttpURL and BasvUrlBuilder.GetURL: each router type maps to its own
 * host on port 10799, Node shares the prod host, and the service name and its two versions are
 * appended as path segments. Setting IsDisabledForNewBasvUrl in the current user's registry
 * switches only the Prod host to a different prefix, while Dev keeps its own.
 */
using System;
using Microsoft.Win32;
using Talrotro.OfficeTools.DataModel.Basv;
using Talrotro.Util;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    /// <summary>ServiceInformation's URL: the router's host (BasvUrlBuilder), then the service name and versions.</summary>
    public class BasvUrlBuilderTests : RegistryRoot
    {
        [Fact]
        public void ServiceUrlIsTheProdRouterThenServiceAndVersions()
        {
            Assert.Equal("http://prodbasv.router.service.example:10799/eqfdmsrv/1/3",
                new ServiceInformation(BASRouterType.Prod, "eqfdmsrv", 1, 3).HttpURL);
        }

        [Theory]
        [InlineData(BASRouterType.Dev, "http://devbasv.router.service.example:10799")]
        [InlineData(BASRouterType.Alpha, "http://alphabasv.router.service.example:10799")]
        [InlineData(BASRouterType.Beta, "http://betabasv.router.service.example:10799")]
        [InlineData(BASRouterType.Node, "http://prodbasv.router.service.example:10799")]
        public void EachRouterHasItsHost(BASRouterType router, string url)
        {
            Assert.Equal(url, BasvUrlBuilder.GetURL(router));
        }

        [Fact]
        public void TheRegistryFlagTurnsProdBackToTheOldPrefixOnly()
        {
            // Writes to the real current-user registry under the product's root; CreateSubKey
            // opens the key if it exists and creates it otherwise.
            using (RegistryKey settings = Registry.CurrentUser.CreateSubKey(TalrotroRegistryKey<HKeyCurrentUser>.Root + @"\API\Settings"))
                settings.SetValue("IsDisabledForNewBasvUrl", 1);

            Assert.Equal("http://basv-terminal.router.service.example:10799/eqfdmsrv/1/0",
                new ServiceInformation(BASRouterType.Prod, "eqfdmsrv", 1, 0).HttpURL);
            // Dev is unaffected by the flag, which shows that only Prod changes.
            Assert.Equal("http://devbasv.router.service.example:10799", BasvUrlBuilder.GetURL(BASRouterType.Dev));
        }
    }
}
