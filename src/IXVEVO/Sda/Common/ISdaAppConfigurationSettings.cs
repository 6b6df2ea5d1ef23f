namespace IXVEVO.Sda.Common
{
    // This is a wrapper service interface for sda configuration values
    public interface ISdaAppConfigurationSettings
    {
        /// <summary>
        /// Settings are keyed by name and stored as strings.
        /// </summary>
        string GetSetting(string name);

        void SetSetting(string name, string value);

        void Save();

        void Load();
    }
}
