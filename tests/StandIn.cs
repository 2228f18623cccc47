using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using KSoNatleWCF;
using Xunit;

namespace KSoNatleBD.Tests
{
    /// <summary>Hosts the stand-in server in-process on a free loopback port.</summary>
    sealed class StandIn : IDisposable
    {
        public readonly string Port;
        ServiceHost host;

        public StandIn()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            listener.Stop();
            host = KSoNatleService.Open(int.Parse(Port));
        }

        /// <summary>A KSoNatle set to this server, as the COM client does.</summary>
        public KSoNatle Connect()
        {
            KSoNatle server = new KSoNatle();
            server.Set_Appserver("localhost", Port);
            return server;
        }

        /// <summary>A KSoNatle set to this server and logged in.</summary>
        public KSoNatle Login(string user)
        {
            KSoNatle server = Connect();
            object dataOut;
            string error;
            Assert.Equal(0, server.ProgramLogin(new object[] { user }, out dataOut, out error));
            return server;
        }

        public void Close() { host.Close(); }

        public void Restart()
        {
            host.Close();
            host = KSoNatleService.Open(int.Parse(Port));
        }

        public void Dispose() { host.Abort(); }
    }
}
