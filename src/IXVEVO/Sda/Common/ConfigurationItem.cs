/*
 * Holds one setting's value and a flag marking unsaved changes.
 */
namespace IXVEVO.Sda.Common
{
    public class ConfigurationItem
    {
        public bool IsDirty { get; set; }

        public string Value { get; set; }
    }
}
