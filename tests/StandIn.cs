using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using KSoNatleWCF;
using Xunit;

// Mono's configuration reader is not thread-safe: two hosts opening at once can fail.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KSoNatleBD.Tests
{
    /// <summary>Hosts the stand-in server in-process on a free loopback port.</summary>
    sealed class StandIn : IDispatchMessageInspector, IDisposable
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

        /// <summary>The new host listens before the old one closes its sessions.</summary>
        public void Restart()
        {
            ServiceHost old = host;
            old.ChannelDispatchers[0].Listener.Close();
            host = KSoNatleService.Open(int.Parse(Port));
            old.Close();
        }

        /// <summary>
        /// The server runs the next call, then restarts before it replies, so the call times out
        /// after the server has run it.
        /// </summary>
        public void RestartBeforeNextReply()
        {
            ((ChannelDispatcher)host.ChannelDispatchers[0]).Endpoints[0].DispatchRuntime.MessageInspectors.Add(this);
        }

        object IDispatchMessageInspector.AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext) { return null; }

        void IDispatchMessageInspector.BeforeSendReply(ref Message reply, object correlationState) { Restart(); }

        public void Dispose() { host.Abort(); }
    }
}
