/*
 * Contract for validating a file by name, reporting the result as a bool.
 */
namespace IXVEVO.Sda.Common
{
    public interface IMsiVerifier
    {
        bool ValidateFile(string fileName);
    }
}
