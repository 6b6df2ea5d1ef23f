using System.Collections.ObjectModel;

namespace SdaMinClient
{
    /// <summary>
    /// The Sda server addresses, each a string as the ServerAddresses setting holds them.
    /// </summary>
    public class Servers : Collection<string>
    {
    }
}
