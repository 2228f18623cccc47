using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Builds the client channel of contract T to the application server. valueA is the server's
    /// host name and valueB its port. The binding carries a session, as the contract requires.
    /// </summary>
    public class ServiceWrapper<T>
    {
        public ServiceWrapper(string valueA, string valueB)
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None),
                new EndpointAddress("net.tcp://" + valueA + ":" + valueB + "/KSoNatleWCF"));
            Channel = factory.CreateChannel();
        }

        public T Channel { get; private set; }
    }
}
