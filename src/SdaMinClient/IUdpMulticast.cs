using System.Collections.ObjectModel;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace SdaMinClient
{
    public interface IUdpMulticast
    {
        /// <summary>
        /// The multicast group address the probes are sent to.
        /// </summary>
        IPAddress IpAddress { get; set; }
        /// <summary>
        /// Probes go out on every port in this collection.
        /// </summary>
        Collection<int> Ports { get; }

        /// <summary>
        /// Float a client side discovery of local Sda servers
        /// </summary>
        /// <param name="duration">Timeout for a response</param>
        /// <param name="cancellationToken"></param>
        Task<Servers> ProbeForServersAsync(int duration, CancellationToken cancellationToken);
    }
}
