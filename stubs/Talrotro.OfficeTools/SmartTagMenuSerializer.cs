// Stand-in for the terminal's smart-tag menu library: the default menus and the recommended functions, from SmartTagMenus.xml embedded here.
using System.IO;
using System.Xml.Serialization;

namespace Talrotro.OfficeTools
{
    public static class SmartTagMenuSerializer
    {
        private const string ResourceName = "Talrotro.OfficeTools.SmartTagMenus.xml";

        /// <summary>The menus a user has before changing any; a new copy each time.</summary>
        public static SmartTagMenu DefaultMenu
        {
            get { return Read().DefaultMenu; }
        }

        /// <summary>The functions offered to a user editing a menu; a new copy each time.</summary>
        public static SmartTagMenu RecommendedFunctions
        {
            get { return Read().RecommendedFunctions; }
        }

        private static SmartTagMenus Read()
        {
            using (Stream stream = typeof(SmartTagMenuSerializer).Assembly.GetManifestResourceStream(ResourceName))
                return (SmartTagMenus)new XmlSerializer(typeof(SmartTagMenus)).Deserialize(stream);
        }
    }

    public class SmartTagMenus
    {
        public SmartTagMenu DefaultMenu;
        public SmartTagMenu RecommendedFunctions;
    }
}
