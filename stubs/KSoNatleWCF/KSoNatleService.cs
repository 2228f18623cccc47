// Stand-in for the application server that KSoNatle talks to through IKSoNatleWCF. The real server
// can't be had here; this one only lets the library's calls run: each operation prints a line and
// computes its answer from its input. Run: mono KSoNatleWCF.exe PORT
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using KSoNatleBD.ServiceReference;

namespace KSoNatleWCF
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class KSoNatleService : IKSoNatleWCF
    {
        // Rows by provider name, shared by all sessions.
        static readonly Dictionary<string, List<string>> rows = new Dictionary<string, List<string>>();
        string user, company;

        public static ServiceHost Open(int port)
        {
            ServiceHost host = new ServiceHost(typeof(KSoNatleService));
            host.AddServiceEndpoint(typeof(IKSoNatleWCF), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + port + "/KSoNatleWCF");
            host.Open();
            return host;
        }

        static void Main(string[] args)
        {
            ServiceHost host = Open(int.Parse(args[0]));
            Console.WriteLine("KSoNatleWCF listening on port " + args[0] + "; Enter ends it");
            Console.ReadLine();
            host.Close();
        }

        // Prints the call, then refuses it when the session has not logged in.
        void Log(string operation, params object[] inputs)
        {
            Console.WriteLine(operation + "(" + string.Join(", ", inputs.Select(Show)) + ")");
            if (user == null) { throw new FaultException("La sesion no ha sido iniciada"); }
        }

        static string Show(object value)
        {
            object[] array = value as object[];
            return array == null ? Convert.ToString(value) : "[" + string.Join(", ", array.Select(Show)) + "]";
        }

        static List<string> Rows(string provider)
        {
            List<string> list;
            if (!rows.TryGetValue(provider, out list)) { rows[provider] = list = new List<string>(); }
            return list;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Log("AS_ApplyUpdates", ProviderName, Delta, MaxErrors, OwnerData);
            lock (rows) { Rows(ProviderName).Add(Show(Delta)); }
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Log("AS_GetRecords", ProviderName, Count, Options, CommandText, Params, OwnerData);
            lock (rows)
            {
                List<string> list = Rows(ProviderName).Take(Count == -1 ? int.MaxValue : Count).ToList();
                RecsOut = list.Count;
                return string.Join(";", list);
            }
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Log("AS_DataRequest", ProviderName, Data);
            return ProviderName + ":" + Data.Length + ":" + Show(Data);
        }

        public object AS_GetProviderNames()
        {
            Log("AS_GetProviderNames");
            lock (rows) { return string.Join(";", rows.Where(pair => pair.Value.Count > 0).Select(pair => pair.Key)); }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Log("AS_GetParams", ProviderName, OwnerData);
            return ProviderName + ":" + Show(OwnerData);
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Log("AS_RowRequest", ProviderName, Row, RequestType, OwnerData);
            return ProviderName + ":" + Show(Row) + ":" + RequestType;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Log("AS_Execute", ProviderName, CommandText, Params, OwnerData);
            lock (rows) { Rows(ProviderName).Add(CommandText); }
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Console.WriteLine("ProgramLogin(" + Show(pDataIN) + ")");
            string login = pDataIN != null && pDataIN.Length > 0 ? Convert.ToString(pDataIN[0]) : "";
            if (login == "")
            {
                pDataOUT = new object[0];
                pStError = "Usuario no informado";
                return 1;
            }
            user = login;
            pDataOUT = new object[] { user, DateTime.Now };
            pStError = "";
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Log("Generic", pDataIN);
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            Log("BuscarFechaServidor");
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Log("ActualizarSalidas", pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Log("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua);
            pDataOUT = pArrPrograma.Select(programa => (object)("programas/" + programa + ".exe")).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Log("GenerarRMT", pDataIN);
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Log("AsignaEmpresa", pDataIN);
            if (pDataIN.Length == 0) { throw new FaultException("Empresa no informada"); }
            company = Convert.ToString(pDataIN[0]);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Log("EjecutarSQL", pDataIN);
            string statement = pDataIN.Length > 0 ? Convert.ToString(pDataIN[0]) : "";
            if (statement == "")
            {
                pDataOUT = new object[0];
                pStError = "Sentencia vacia";
                return 1;
            }
            pDataOUT = new object[] { statement, company ?? "" };
            pStError = "";
            return 0;
        }
    }
}
