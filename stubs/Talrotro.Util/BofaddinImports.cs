// Stand-in for the terminal add-in's native imports: there is no terminal add-in here to ask for the HFN proxy.
namespace Talrotro.Util
{
    public static class BofaddinImports
    {
        /// <summary>Asks the terminal add-in for the HFN proxy URL; false, since none is loaded.</summary>
        public static bool GetHFNProxyURL(out string url)
        {
            url = null;
            return false;
        }
    }
}
