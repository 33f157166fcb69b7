// Stand-in for the maker's settings library: settings kept as values in the real registry under the current user
// (Mono keeps that registry in files under the user's home).
using System;
using System.Globalization;
using Microsoft.Win32;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.Util
{
    public interface ISetting<T>
    {
        T Value { get; set; }
    }

    /// <summary>Marker for the current user's registry hive.</summary>
    public sealed class HKeyCurrentUser
    {
    }

    /// <summary>A key under the terminal's registry root of the hive.</summary>
    public class TalrotroRegistryKey<THive>
    {
        /// <summary>The root every key is under; a test may point it at a key of its own.</summary>
        public static string Root = @"Software\Talrotro";

        private readonly string subKey;
        private readonly bool readOnly;

        public TalrotroRegistryKey(string subKey, bool readOnly)
        {
            this.subKey = subKey;
            this.readOnly = readOnly;
        }

        internal object GetValue(string valueName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Root + "\\" + subKey))
                return key == null ? null : key.GetValue(valueName);
        }

        internal void SetValue(string valueName, object value)
        {
            if (readOnly)
                throw new InvalidOperationException("Registry key " + subKey + " is read-only");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Root + "\\" + subKey))
                key.SetValue(valueName, value);
        }
    }

    /// <summary>A setting stored as one registry value, with a default while the value is absent.</summary>
    public class PersistentSettingRegistry<T> : ISetting<T>
    {
        private readonly TalrotroRegistryKey<HKeyCurrentUser> key;
        private readonly string valueName;
        private readonly T defaultValue;

        public PersistentSettingRegistry(TalrotroRegistryKey<HKeyCurrentUser> key, string valueName, T defaultValue)
        {
            this.key = key;
            this.valueName = valueName;
            this.defaultValue = defaultValue;
        }

        public T Value
        {
            get
            {
                object stored = key.GetValue(valueName);
                if (stored == null)
                    return defaultValue;
                if (typeof(T).IsEnum)
                    return (T)Enum.Parse(typeof(T), stored.ToString(), true);
                if (typeof(T) == typeof(bool))
                    return (T)(object)(Convert.ToInt32(stored, CultureInfo.InvariantCulture) != 0);
                return (T)Convert.ChangeType(stored, typeof(T), CultureInfo.InvariantCulture);
            }
            set
            {
                if (value is bool)
                    key.SetValue(valueName, (bool)(object)value ? 1 : 0);
                else if (value is int)
                    key.SetValue(valueName, value);
                else
                    key.SetValue(valueName, Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }
    }

    public static class SettingUtil<T>
    {
        /// <summary>A handler that stores a new value in <paramref name="setting"/> only while <paramref name="remember"/> is on.</summary>
        public static Action<T> Remember(ISetting<bool> remember, ISetting<T> setting)
        {
            return value =>
            {
                if (remember.Value)
                    setting.Value = value;
            };
        }
    }

    /// <summary>The add-in's own settings, under "Office Tools\Settings".</summary>
    public static class RegistrySettings
    {
        private static readonly TalrotroRegistryKey<HKeyCurrentUser> Settings = new TalrotroRegistryKey<HKeyCurrentUser>("Office Tools\\Settings", false);

        public static ISetting<MARKETSECTOR> InitMarketSector
        {
            get { return new PersistentSettingRegistry<MARKETSECTOR>(Settings, "InitMarketSector", MARKETSECTOR.EQUITY); }
        }

        public static ISetting<QUALIFIER> DefaultQualifier
        {
            get { return new PersistentSettingRegistry<QUALIFIER>(Settings, "DefaultQualifier", QUALIFIER.GRNCY); }
        }

        public static ISetting<string> DefaultSource
        {
            get { return new PersistentSettingRegistry<string>(Settings, "DefaultSource", string.Empty); }
        }

        public static ISetting<bool> RememberSecuritySettings
        {
            get { return new PersistentSettingRegistry<bool>(Settings, "RememberSecuritySettings", false); }
        }

        public static ISetting<bool> SmartTagEnabled
        {
            get { return new PersistentSettingRegistry<bool>(Settings, "SmartTagEnabled", true); }
        }
    }

    /// <summary>The terminal API's switches, under "API\Settings"; each is off while its value is absent.</summary>
    public static class ApiRegistrySettings
    {
        private static readonly TalrotroRegistryKey<HKeyCurrentUser> Settings = new TalrotroRegistryKey<HKeyCurrentUser>("API\\Settings", false);

        public static bool IsDisabledForNewBasvUrl { get { return Flag("IsDisabledForNewBasvUrl"); } }

        public static bool IsDisabledV2TransparencyRequest { get { return Flag("IsDisabledV2TransparencyRequest"); } }

        public static bool IsDisabledV2TransparencyOverrides { get { return Flag("IsDisabledV2TransparencyOverrides"); } }

        public static bool IsEnabledForInjectDateOverridesInDTRequest { get { return Flag("IsEnabledForInjectDateOverridesInDTRequest"); } }

        public static bool IsDisabledDLDataRequestHack { get { return Flag("IsDisabledDLDataRequestHack"); } }

        public static bool EnableSTagReinstall { get { return Flag("EnableSTagReinstall"); } }

        private static bool Flag(string valueName)
        {
            return new PersistentSettingRegistry<bool>(Settings, valueName, false).Value;
        }
    }
}
