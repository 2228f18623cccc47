using System;
using System.Runtime.InteropServices;
using Xunit;

namespace KSoNatleBD.Tests
{
    public class ReconnectTests
    {
        [Fact]
        public void GetRecordsLogsInAgainAndRetriesAfterTheServerRestarts()
        {
            using (StandIn standIn = new StandIn())
            {
                KSoNatle server = standIn.Login("ana");
                object ownerData = "", parameters = "";
                int count;
                // The row goes into the static dictionary, so it outlives the host restart below.
                server.AS_ApplyUpdates("Reconexion", "fila", 0, out count, ref ownerData);
                standIn.Restart();
                // A session on the new host has no user and would be refused, so getting "fila"
                // back means the call succeeded after logging in again.
                Assert.Equal("fila", server.AS_GetRecords("Reconexion", -1, out count, 0, "", ref parameters, ref ownerData));
            }
        }

        [Fact]
        public void UpdatesAndStatementsThatTimeOutAfterTheServerRanThemAreNotSentAgain()
        {
            using (StandIn standIn = new StandIn())
            {
                KSoNatle server = standIn.Login("ana");
                object dataOut, ownerData = "", parameters = "";
                string error;
                int count;
                // The inspector is added to the current host only, and the restart it triggers
                // replaces that host, so only the next call loses its reply.
                standIn.RestartBeforeNextReply();
                COMException exception = Assert.Throws<COMException>(() => server.AS_ApplyUpdates("Una vez", "fila", 0, out count, ref ownerData));
                Assert.EndsWith("El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", exception.Message);
                // Exactly one "fila" comes back; had the update been sent a second time after the
                // timeout, the result would be "fila;fila".
                Assert.Equal("fila", server.AS_GetRecords("Una vez", -1, out count, 0, "", ref parameters, ref ownerData));
                standIn.RestartBeforeNextReply();
                // The statement runs on the server and its reply is lost the same way, so the
                // caller gets the timeout message.
                exception = Assert.Throws<COMException>(() => server.EjecutarSQL(new object[] { "DELETE FROM usuarios" }, out dataOut, out error));
                Assert.EndsWith("El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", exception.Message);
                // The timeout logged in again, so the next statement runs.
                Assert.Equal(0, server.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error));
            }
        }

        [Fact]
        public void GenericReportsTheTimeoutMessageAfterTheServerRestarts()
        {
            using (StandIn standIn = new StandIn())
            {
                KSoNatle server = standIn.Login("ana");
                standIn.Restart();
                object dataOut;
                // Unlike AS_GetRecords above, Generic is expected to fail with the timeout message
                // rather than recover.
                COMException exception = Assert.Throws<COMException>(() => server.Generic(new object[] { 1 }, out dataOut));
                Assert.EndsWith("El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", exception.Message);
            }
        }

        [Fact]
        public void DisposeClosesTheChannel()
        {
            using (StandIn standIn = new StandIn())
            {
                KSoNatle server = standIn.Login("ana");
                server.Dispose();
                // Any call after Dispose is expected to fail with a COMException, even though the
                // host is still running.
                Assert.Throws<COMException>(() => server.BuscarFechaServidor());
            }
        }
    }
}
