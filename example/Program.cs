// Does what the COM client program does with KSoNatle. Run: mono Example.exe HOST PORT USER
using System;
using KSoNatleBD;

class Program
{
    static void Main(string[] args)
    {
        // Host and port come from the first two arguments; the third is the user name, used for
        // the login and in the row text below.
        KSoNatle server = new KSoNatle();
        server.Set_Appserver(args[0], args[1]);

        object dataOut;
        string error;
        int login = server.ProgramLogin(new object[] { args[2] }, out dataOut, out error);
        Console.WriteLine("ProgramLogin: " + login + " " + string.Join(", ", (object[])dataOut) + " " + error);

        int errorCount;
        object ownerData = "";
        object applied = server.AS_ApplyUpdates("Usuarios", "fila de " + args[2], 0, out errorCount, ref ownerData);
        Console.WriteLine("AS_ApplyUpdates: " + (applied is DBNull ? "DBNull" : applied) + ", errores " + errorCount);

        int recsOut;
        object parameters = DBNull.Value;
        object records = server.AS_GetRecords("Usuarios", -1, out recsOut, 0, null, ref parameters, ref ownerData);
        Console.WriteLine("AS_GetRecords: " + recsOut + " filas: " + records);

        Console.WriteLine("BuscarFechaServidor: " + server.BuscarFechaServidor());

        // The first element is the statement; the user name follows it as the value meant for
        // :usuario.
        int result = server.EjecutarSQL(new object[] { "SELECT * FROM usuarios WHERE usuario = :usuario", args[2] }, out dataOut, out error);
        Console.WriteLine("EjecutarSQL: " + result + " " + string.Join(", ", (object[])dataOut) + " " + error);

        server.Dispose();
    }
}
