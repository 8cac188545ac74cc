/*
 * Stand-in for the maker's user settings store (Telvibex.Common.App.Settings): named values kept
 * in memory, given defaults by Init, read from and saved to an XML file under the folder given to
 * Init (<folder>\Telvibex\<softwareName>\UserSettings.xml).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Telvibex.Common.App.DataExchange;

namespace Telvibex.Common.App.Settings
{
    public static partial class UserSettingsProvider
    {
        private static readonly object Sync = new object();
        private static readonly Dictionary<string, UserSetting> Settings = new Dictionary<string, UserSetting>();

        public static string FilePath { get; private set; }

        /// <summary>Starts from the entries every program has: language, licence settings and the developer flag.</summary>
        public static void SetMinimumDefaultSettings()
        {
            lock (Sync)
            {
                Settings.Clear();
                Settings["Language"] = new UserSetting { Key = "Language", Type = typeof(string), Value = string.Empty };
                Settings["AppUserSettings"] = new UserSetting { Key = "AppUserSettings", Type = typeof(string), Value = string.Empty };
                Settings["User.IsTelvibexDeveloper"] = new UserSetting { Key = "User.IsTelvibexDeveloper", Type = typeof(bool), Value = string.Empty };
            }
        }

        /// <summary>
        /// Adds the given defaults for keys not yet known, then reads the saved file if there is one;
        /// saved values win over the defaults.
        /// </summary>
        public static void Init(string folder, string softwareName, bool createFolder, params UserSetting[] defaultSettings)
        {
            lock (Sync)
            {
                string directory = Path.Combine(folder, "Telvibex", softwareName);
                FilePath = Path.Combine(directory, "UserSettings.xml");
                foreach (UserSetting setting in defaultSettings ?? new UserSetting[0])
                {
                    if (!Settings.ContainsKey(setting.Key) || string.IsNullOrEmpty(Settings[setting.Key].Value))
                        Settings[setting.Key] = setting;
                }

                if (createFolder)
                    Directory.CreateDirectory(directory);

                if (!File.Exists(FilePath))
                    return;

                foreach (XElement element in XDocument.Load(FilePath).Root.Elements("Setting"))
                {
                    string key = (string)element.Attribute("Key");
                    Type type = Type.GetType((string)element.Attribute("Type") ?? typeof(string).FullName) ?? typeof(string);
                    Settings[key] = new UserSetting { Key = key, Type = type, Value = element.Value };
                }
            }
        }

        public static string GetValue(string key)
        {
            lock (Sync)
            {
                return Settings.TryGetValue(key, out UserSetting setting) ? setting.Value : null;
            }
        }

        /// <summary>The value converted to T; the default value when the key is unknown or empty.</summary>
        public static T GetValue<T>(string key, T defaultValue = default)
        {
            string value = GetValue(key);
            if (string.IsNullOrEmpty(value))
                return defaultValue;
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public static void SetValue<T>(string key, T value)
        {
            lock (Sync)
            {
                Settings[key] = new UserSetting
                {
                    Key = key,
                    Type = Settings.TryGetValue(key, out UserSetting old) && old.Type != null ? old.Type : typeof(T),
                    Value = Convert.ToString(value, CultureInfo.InvariantCulture)
                };
            }
        }

        public static void Save()
        {
            lock (Sync)
            {
                if (FilePath == null)
                    throw new InvalidOperationException("UserSettingsProvider.Init has not been called.");
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                new XDocument(new XElement("UserSettings",
                        Settings.Values.OrderBy(s => s.Key, StringComparer.Ordinal).Select(s =>
                            new XElement("Setting", new XAttribute("Key", s.Key), new XAttribute("Type", (s.Type ?? typeof(string)).FullName), s.Value ?? string.Empty))))
                    .Save(FilePath);
            }
        }

        /// <summary>Null while the flag was never set.</summary>
        public static bool? UserIsTelvibexDeveloper()
        {
            return GetValue<bool?>("User.IsTelvibexDeveloper");
        }
    }
}
