/*
 * Checks string lookup under a given culture name, rejection of an unknown key, and the help file
 * name and language id. The lookup leaves the thread's UI culture set to the culture it was given,
 * so Dispose puts back the culture captured for this test.
 */
using System;
using System.Globalization;
using System.Threading;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class LocalizationOperationsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this captures the culture from before each
        /// test runs.
        /// </summary>
        private readonly CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;

        public void Dispose()
        {
            Thread.CurrentThread.CurrentUICulture = uiCulture;
        }

        [Fact]
        public void GetLocalizedStringUnderACultureName()
        {
            Assert.Equal("return the function", LocalizationOperations.GetLocalizedString("Customize_BB_Func", "en-US"));
            Assert.Equal(@"C:\blp\help\AddIn.hlp", LocalizationOperations.GetLocalizedString("HELPFILE", "fr-FR"));
            // The last lookup switched the calling thread's UI culture, and the switch outlasts
            // the call.
            Assert.Equal("fr-FR", Thread.CurrentThread.CurrentUICulture.Name);
        }

        [Fact]
        public void GetLocalizedStringRejectsAnUnknownKey()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => LocalizationOperations.GetLocalizedString("OnlineHelpFile", "en-US"));
        }

        [Fact]
        public void HelpFileNameAndLanguageId()
        {
            Assert.Equal("the online user guide address", LocalizationOperations.HelpFileName);
            Assert.Equal(1033, BuildInfoResources.LanguageId);
        }
    }
}
