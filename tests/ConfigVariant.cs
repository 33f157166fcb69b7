using System;
using System.IO;
using System.Xml;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    /// <summary>
    /// A host with another config file: an AppDomain whose config is the tests' own with one setting changed
    /// (or removed when the value is null). Create runs a MarshalByRefObject of the tests inside it.
    /// </summary>
    public sealed class ConfigVariant : IDisposable
    {
        private readonly string file = Path.GetTempFileName();
        private readonly AppDomain domain;

        public ConfigVariant(string section, string key, string value)
        {
            var config = new XmlDocument();
            config.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            // The key goes into the XPath as is, so it must hold no quote. A setting missing from
            // the tests' config gives null, and the next line then throws NullReferenceException.
            var setting = (XmlElement)config.SelectSingleNode("/configuration/" + section + "/add[@key='" + key + "']");
            if (value == null)
                setting.ParentNode.RemoveChild(setting);
            else
                setting.SetAttribute("value", value);
            config.Save(file);
            // The config file is saved first, since the new domain is set up with it.
            domain = AppDomain.CreateDomain(section + " " + key, null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = file });
        }

        public T Create<T>() where T : MarshalByRefObject
        {
            // T must be a MarshalByRefObject so the caller gets a proxy and T runs inside the new
            // domain, under its config.
            return (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }

        public void Dispose()
        {
            AppDomain.Unload(domain);
            File.Delete(file);
        }
    }
}
