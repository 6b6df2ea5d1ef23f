namespace IXVEVO.Sda.Common
{
    // This is a wrapper interface for the Sda software installer
    public interface ISdaSoftwareLoader
    {
        /// <summary>
        /// Signature checks and installs are separate calls with separate results.
        /// </summary>
        bool VerifyFileSignature(string fileName);
        bool InstallFile(string fileName);
    }
}
