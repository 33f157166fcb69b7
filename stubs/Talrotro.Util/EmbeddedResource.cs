// Stand-in for the maker's EmbeddedResource helper: opens a manifest resource of an assembly by its name.
using System.IO;
using System.Reflection;
using System.Resources;

namespace Talrotro.Util
{
    public static class EmbeddedResource
    {
        /// <summary>The named manifest resource of <paramref name="assembly"/>; an error naming it when the assembly has none such.</summary>
        public static Stream Open(Assembly assembly, string name)
        {
            Stream stream = assembly.GetManifestResourceStream(name);
            if (stream == null)
                throw new MissingManifestResourceException("No embedded resource " + name + " in " + assembly.GetName().Name);
            return stream;
        }
    }
}
