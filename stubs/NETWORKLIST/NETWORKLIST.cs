// Stand-in for the Network List Manager (COM type library NETWORKLIST), which Mono has no COM for.
// It reports this machine's real connections from System.Net.NetworkInformation: one network a
// connected adapter, named after the adapter, with the adapter's id.
using System;
using System.Collections;
using System.Linq;
using System.Net.NetworkInformation;

namespace NETWORKLIST
{
    public interface INetwork { string GetName(); }

    public interface INetworkConnection
    {
        INetwork GetNetwork();
        Guid GetAdapterId();
    }

    public class NetworkListManager
    {
        public IEnumerable GetNetworkConnections()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(i => i.OperationalStatus == OperationalStatus.Up && i.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(i => (INetworkConnection)new Connection(i)).ToList();
        }

        private class Connection : INetworkConnection, INetwork
        {
            private readonly NetworkInterface adapter;
            public Connection(NetworkInterface adapter) { this.adapter = adapter; }
            public INetwork GetNetwork() { return this; }
            public string GetName() { return adapter.Name; }

            public Guid GetAdapterId()
            {
                Guid id;
                return Guid.TryParse(adapter.Id, out id) ? id : Guid.Empty;
            }
        }
    }
}
