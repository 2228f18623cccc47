using System;
using Xunit;

namespace KSoNatleBD.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void GenericHandsItsDataToTheServer()
        {
            using (StandIn standIn = new StandIn())
            {
                KSoNatle server = standIn.Login("ana");
                object dataOut;
                Assert.Equal(2, server.Generic(new object[] { "a", 1 }, out dataOut));
                Assert.Equal(new object[] { "a", 1 }, (object[])dataOut);
                // DBNull.Value reaches the server as a one-element array holding an empty string:
                // length 1, echoed back as { "" }.
                Assert.Equal(1, server.Generic(DBNull.Value, out dataOut));
                Assert.Equal(new object[] { "" }, (object[])dataOut);
            }
        }

        [Fact]
        public void ProgramCallsReachTheServer()
        {
            using (StandIn standIn = new StandIn())
            {
                KSoNatle server = standIn.Login("ana");
                object dataOut;
                Assert.InRange(server.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
                server.BuscarPathProgramaArreglo(new object[] { "nomina", "personal" }, "", "A", "ana", out dataOut);
                Assert.Equal(new object[] { "programas/nomina.exe", "programas/personal.exe" }, (object[])dataOut);
                Assert.Equal(3, server.GenerarRMT(new object[] { 1, 2, 3 }));
                server.ActualizarSalidas("NOM01");
            }
        }

        [Fact]
        public void EjecutarSQLRunsInTheAssignedCompany()
        {
            using (StandIn standIn = new StandIn())
            {
                KSoNatle server = standIn.Login("ana");
                object dataOut;
                string error;
                server.AsignaEmpresa(new object[] { "Empresa 7" });
                Assert.Equal(0, server.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error));
                Assert.Equal(new object[] { "SELECT 1", "Empresa 7" }, (object[])dataOut);
                Assert.Equal(1, server.EjecutarSQL(new object[] { "" }, out dataOut, out error));
                Assert.Equal("Sentencia vacia", error);
            }
        }
    }
}
