using System;
using Xunit;

namespace KSoNatleBD.Tests
{
    public class ProviderTests
    {
        [Fact]
        public void AppliedUpdatesComeBackFromGetRecords()
        {
            using (StandIn standIn = new StandIn())
            {
                KSoNatle server = standIn.Login("ana");
                int count;
                object ownerData = "", parameters = 5;
                Assert.Equal(DBNull.Value, server.AS_ApplyUpdates("Registros", "fila 1", 0, out count, ref ownerData));
                Assert.Equal(0, count);
                server.AS_ApplyUpdates("Registros", "fila 2", 0, out count, ref ownerData);
                // Count -1 asks for all rows, so the two deltas come back in order, joined by a
                // semicolon, and count reports 2.
                Assert.Equal("fila 1;fila 2", server.AS_GetRecords("Registros", -1, out count, 0, null, ref parameters, ref ownerData));
                Assert.Equal(2, count);
                // parameters went in as 5 and is expected to come back as an empty string.
                Assert.Equal("", parameters);
            }
        }

        [Fact]
        public void OtherProviderCallsReachTheServer()
        {
            using (StandIn standIn = new StandIn())
            {
                KSoNatle server = standIn.Login("ana");
                int count;
                object ownerData = "dueño", parameters = "";
                Assert.Equal("Datos:2:[1, 2]", server.AS_DataRequest("Datos", new object[] { 1, 2 }));
                Assert.Equal("Datos:1:[]", server.AS_DataRequest("Datos", DBNull.Value));
                Assert.Equal("Datos:dueño", server.AS_GetParams("Datos", ref ownerData));
                Assert.Equal("Datos:fila:3", server.AS_RowRequest("Datos", "fila", 3, ref ownerData));
                server.AS_Execute("Ejecutar", "UPDATE t SET a = 1", ref parameters, ref ownerData);
                // Contains is used rather than Equal, since the shared dictionary also lists
                // providers that other tests filled.
                Assert.Contains("Ejecutar", (string)server.AS_GetProviderNames());
                Assert.Equal("UPDATE t SET a = 1", server.AS_GetRecords("Ejecutar", -1, out count, 0, "", ref parameters, ref ownerData));
            }
        }
    }
}
