using System;
using Microsoft.Win32;
using Talrotro.Util;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    /// <summary>Points the settings at a registry key of the test's own, deleted and restored on Dispose.</summary>
    public class RegistryRoot : IDisposable
    {
        private readonly string previous = TalrotroRegistryKey<HKeyCurrentUser>.Root;
        /// <summary>
        /// A new GUID per instance means no test shares or inherits stored settings.
        /// </summary>
        private readonly string root = @"Software\TalrotroTests-" + Guid.NewGuid().ToString("N");

        public RegistryRoot()
        {
            TalrotroRegistryKey<HKeyCurrentUser>.Root = root;
        }

        public virtual void Dispose()
        {
            // Passing false lets Dispose succeed when no test wrote anything and the key was never
            // made.
            Registry.CurrentUser.DeleteSubKeyTree(root, false);
            TalrotroRegistryKey<HKeyCurrentUser>.Root = previous;
        }
    }
}
