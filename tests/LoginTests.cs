using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using KSoNatleBD;
using KSoNatleWCF;
using Xunit;

namespace KSoNatleBD.Tests
{
    public class LoginTests
    {
        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void ProgramLoginReturnsTheUser()
        {
            int port = FreePort();
            ServiceHost host = KSoNatleService.Open(port);
            try
            {
                KSoNatle server = new KSoNatle();
                server.Set_Appserver("localhost", port.ToString());
                object dataOut;
                string error;
                Assert.Equal(0, server.ProgramLogin(new object[] { "ana" }, out dataOut, out error));
                Assert.Equal("ana", ((object[])dataOut)[0]);
            }
            finally { host.Close(); }
        }
    }
}
