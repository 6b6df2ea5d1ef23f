/*
 * Contract for discovering servers from name-value settings, cancellable, with results exposed
 * through ServerAddresses.
 */
namespace SdaMinClient
{
    public interface IServerDiscovery
    {
        Servers ServerAddresses { get; }
        System.Threading.Tasks.Task<bool> DiscoverServers(System.Collections.Specialized.NameValueCollection settings, System.Threading.CancellationToken cancellationToken);
    }
}
