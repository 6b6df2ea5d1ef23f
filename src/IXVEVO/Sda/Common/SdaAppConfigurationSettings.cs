using System.Collections.Generic;
using System.Configuration;

namespace IXVEVO.Sda.Common
{
    /// <summary>
    /// This is a specialization of ISdaAppConfigurationSettings that holds the monitor specific config settings SDA Client app.
    /// </summary>
    public class SdaAppConfigurationSettings : ISdaAppConfigurationSettings
    {
        /// <summary>
        /// Contains a list of comma separated settings that require saving/loading
        /// </summary>
        private const string ItemNames = "ServerAddresses,WellKnownServerName,DeviceMonitorDelay";

        /// <summary>
        /// Maintains the app.config settings found in the .exe.config file
        /// </summary>
        private readonly Dictionary<string, ConfigurationItem> _items = new Dictionary<string, ConfigurationItem>();

        /// <summary>
        /// Get a setting in app.config file.
        /// </summary>
        /// <param name="name">the name of the setting to look for</param>
        /// <returns>the setting value as a string; empty string if name not matched</returns>
        public string GetSetting(string name)
        {
            // A missing name yields an empty string rather than throwing, so callers cannot tell
            // an unset setting from one saved as empty.
            if (!_items.ContainsKey(name))
            {
                return string.Empty;
            }

            return _items[name].Value;
        }

        /// <summary>
        /// Sets a setting in the app.config file.
        /// </summary>
        /// <param name="name">the name of the setting</param>
        /// <param name="value">the value to set</param>
        public void SetSetting(string name, string value)
        {
            if (!_items.ContainsKey(name))
            {
                // An unknown name is added here, so Save will write it even though Load never read
                // it.
                _items.Add(name, new ConfigurationItem());
            }

            _items[name].Value = value;
            // Only dirty items are written by Save; the flag clears once the value reaches the
            // config file.
            _items[name].IsDirty = true;
        }

        /// <summary>
        /// Save user updated items to app.config file.
        /// </summary>
        public virtual void Save()
        {
            try
            {
                // Opens the executable's own config file; the process needs write access to it for
                // Save to succeed.
                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var settings = config.AppSettings.Settings;

                foreach (var item in _items)
                {
                    if (item.Value.IsDirty)
                    {
                        if (settings[item.Key] != null)
                        {
                            settings[item.Key].Value = item.Value.Value;
                        }
                        else
                        {
                            settings.Add(item.Key, item.Value.Value);
                        }
                    }
                }
                
                // Modified mode writes only the changed properties.
                config.Save(ConfigurationSaveMode.Modified);
                // Cleared only once the save has run, so a failed save leaves the items dirty.
                foreach (var item in _items.Values)
                {
                    item.IsDirty = false;
                }

                // Without the refresh, later ConfigurationManager.AppSettings reads keep returning
                // the values cached before the save.
                ConfigurationManager.RefreshSection(config.AppSettings.SectionInformation.Name);
            }
            catch (ConfigurationErrorsException)
            {
                // A file that can't be read or written reaches the caller: the settings weren't saved.
                throw;
            }
        }

        /// <summary>
        /// Load app.config file settings into a dictionary.
        /// </summary>
        public virtual void Load()
        {
            // Only these three names are loaded by default; other names need Load(string[]).
            Load(ItemNames.Split(','));
        }

        /// <summary>
        /// Load settings from names list.
        /// </summary>
        /// <param name="names"></param>
        public void Load(string[] names)
        {
            if (names == null)
            {
                return;
            }

            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var settings = config.AppSettings.Settings;
            foreach (var name in names)
            {
                // A setting absent from the file loads as an empty string, never null.
                var value = settings[name]?.Value ?? string.Empty;
                if (_items.ContainsKey(name))
                {
                    _items[name].Value = value;
                    // A reload discards any unsaved SetSetting value for that name.
                    _items[name].IsDirty = false;
                }
                else
                {
                    _items.Add(name, new ConfigurationItem { IsDirty = false, Value = value });
                }
            }
        }
    }
}
