// Stand-in for the maker's AppSettingsWrapper: a scope around reads of the application's config file.
using System;

namespace Talrotro.Util
{
    public static class AppSettingsWrapper
    {
        /// <summary>
        /// A scope for config reads from <paramref name="configFile"/>; null, all the code passes, keeps the
        /// process's own config file. Other files are not supported here.
        /// </summary>
        public static IDisposable Set(string configFile)
        {
            if (configFile != null)
                throw new NotSupportedException("Only the process's own config file can be read: " + configFile);
            return new Scope();
        }

        private sealed class Scope : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
