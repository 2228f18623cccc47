using System.Runtime.InteropServices;
using Xunit;

namespace KSoNatleBD.Tests
{
    public class LoginTests
    {
        [Fact]
        public void ProgramLoginReturnsTheUser()
        {
            using (StandIn standIn = new StandIn())
            {
                KSoNatle server = standIn.Connect();
                object dataOut;
                string error;
                Assert.Equal(0, server.ProgramLogin(new object[] { "ana" }, out dataOut, out error));
                Assert.Equal("ana", ((object[])dataOut)[0]);
            }
        }

        [Fact]
        public void ProgramLoginRejectsAnEmptyUser()
        {
            using (StandIn standIn = new StandIn())
            {
                KSoNatle server = standIn.Connect();
                object dataOut;
                string error;
                Assert.Equal(1, server.ProgramLogin(new object[] { "" }, out dataOut, out error));
                Assert.Equal("Usuario no informado", error);
            }
        }

        [Fact]
        public void ProgramLoginToALostServerReturnsZeroWithTheMessage()
        {
            using (StandIn standIn = new StandIn())
            {
                KSoNatle server = standIn.Login("ana");
                // Closing the host leaves the already logged-in KSoNatle with no server to reach.
                standIn.Close();
                object dataOut;
                string error;
                // A lost server is expected to give return code 0 and a data value of 0, with the
                // failure reported only through the error text.
                Assert.Equal(0, server.ProgramLogin(new object[] { "ana" }, out dataOut, out error));
                Assert.Equal(0, dataOut);
                Assert.False(string.IsNullOrEmpty(error));
            }
        }

        [Fact]
        public void ServerFaultsReachTheCallerAsCOMExceptions()
        {
            using (StandIn standIn = new StandIn())
            {
                KSoNatle server = standIn.Connect();
                Assert.Contains("La sesion no ha sido iniciada", Assert.Throws<COMException>(() => server.GenerarRMT(new object[] { 1 })).Message);
                server = standIn.Login("ana");
                // After a login, an empty array gets past the session check and fails
                // AsignaEmpresa's own check instead.
                Assert.Contains("Empresa no informada", Assert.Throws<COMException>(() => server.AsignaEmpresa(new object[0])).Message);
            }
        }
    }
}
