/*
 * Runs SdaAppConfigurationSettings against the test host's own configuration file, which every
 * test here reads or writes. The tests check a Save round trip through a second instance, an empty
 * string for names without values, Load overwriting unsaved changes, and
 * ConfigurationErrorsException when the file cannot be written. Fresh GUID values or restoring the
 * file keep leftovers from earlier runs out of the assertions.
 */
using System;
using System.Configuration;
using System.IO;
using IXVEVO.Sda.Common;
using Xunit;

namespace Sda.Tests
{
    public class SdaAppConfigurationSettingsTests
    {
        [Fact]
        public void SavedSettingIsLoadedByNewInstance()
        {
            // Fresh value: the config file stays in bin/ between runs.
            var value = Guid.NewGuid().ToString();
            var settings = new SdaAppConfigurationSettings();
            settings.Load();
            settings.SetSetting("WellKnownServerName", value);
            settings.Save();

            // A separate instance has to read the value back through Load, so the assertion tests
            // what reached the file.
            var loaded = new SdaAppConfigurationSettings();
            loaded.Load();
            Assert.Equal(value, loaded.GetSetting("WellKnownServerName"));
        }

        [Fact]
        public void NameInNoFileReadsAsEmpty()
        {
            var settings = new SdaAppConfigurationSettings();
            // Before any Load, an unknown name already reads as an empty string rather than null.
            Assert.Equal(string.Empty, settings.GetSetting("NeverLoaded"));

            // Loading only an explicit list of names still leaves an absent name reading as empty.
            settings.Load(new[] { "NotInFile" });
            Assert.Equal(string.Empty, settings.GetSetting("NotInFile"));
        }

        [Fact]
        public void LoadDiscardsUnsavedSetting()
        {
            var settings = new SdaAppConfigurationSettings();
            settings.Load();
            var saved = settings.GetSetting("DeviceMonitorDelay");
            settings.SetSetting("DeviceMonitorDelay", Guid.NewGuid().ToString());

            settings.Load();
            Assert.Equal(saved, settings.GetSetting("DeviceMonitorDelay"));
        }

        [Fact]
        public void SaveThatCannotWriteTheFileThrows()
        {
            var path = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
            // A null here records that no file existed, so none is recreated afterwards.
            var saved = File.Exists(path) ? File.ReadAllText(path) : null;
            File.Delete(path);
            // A folder where the config file belongs can't be written, even by root.
            Directory.CreateDirectory(path);
            try
            {
                var settings = new SdaAppConfigurationSettings();
                settings.SetSetting("WellKnownServerName", "unsaved");
                Assert.Throws<ConfigurationErrorsException>(() => settings.Save());
            }
            finally
            {
                // The directory must go first because the restored file uses the same path.
                Directory.Delete(path);
                if (saved != null)
                {
                    File.WriteAllText(path, saved);
                }
            }
        }
    }
}
