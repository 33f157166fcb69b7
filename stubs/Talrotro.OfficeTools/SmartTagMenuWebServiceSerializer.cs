// Stand-in for the terminal's store of the user's smart-tag menu: an XML file in the folder of the setting TALROTRO_SMART_TAG_MENU_DIR.
using System;
using System.IO;
using System.Xml.Serialization;

namespace Talrotro.OfficeTools
{
    public static class SmartTagMenuWebServiceSerializer
    {
        private const string FileName = "SmartTagMenu.xml";

        /// <summary>The user's saved menu, or null when none was saved.</summary>
        public static SmartTagMenu DeserilializeSmartTagMenu()
        {
            string path = MenuPath();
            try
            {
                if (!File.Exists(path))
                    return null;
                using (Stream stream = File.OpenRead(path))
                    return (SmartTagMenu)new XmlSerializer(typeof(SmartTagMenu)).Deserialize(stream);
            }
            catch (Exception e)
            {
                throw new SmartTagRequestException("Cannot read the smart tag menu from " + path, e);
            }
        }

        /// <summary>Saves <paramref name="menu"/> as the user's menu.</summary>
        public static void SerializedSmartTagMenu(SmartTagMenu menu)
        {
            string path = MenuPath();
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (Stream stream = File.Create(path))
                    new XmlSerializer(typeof(SmartTagMenu)).Serialize(stream, menu);
            }
            catch (Exception e)
            {
                throw new SmartTagRequestException("Cannot save the smart tag menu to " + path, e);
            }
        }

        /// <summary>The menu file, in the folder of TALROTRO_SMART_TAG_MENU_DIR, else Talrotro\Office Tools in the user's application data.</summary>
        private static string MenuPath()
        {
            string folder = Environment.GetEnvironmentVariable("TALROTRO_SMART_TAG_MENU_DIR");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talrotro", "Office Tools");
            return Path.Combine(folder, FileName);
        }
    }

    /// <summary>The store of the user's smart-tag menu could not be read or written.</summary>
    public class SmartTagRequestException : Exception
    {
        public SmartTagRequestException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
