// Stand-in for the maker's LanguageUtil: switches the user-interface language.
using System;
using System.Globalization;
using System.Threading;

namespace Talrotro.Util
{
    public static class LanguageUtil
    {
        /// <summary>Hands the culture named <paramref name="cultureName"/> to <paramref name="apply"/>, and makes it the thread's UI culture when <paramref name="setThreadCulture"/> is set.</summary>
        public static void SetUiLanguage(string cultureName, Action<CultureInfo> apply, bool setThreadCulture)
        {
            CultureInfo culture = CultureInfo.GetCultureInfo(cultureName);
            apply(culture);
            if (setThreadCulture)
                Thread.CurrentThread.CurrentUICulture = culture;
        }
    }
}
