/*
 * Exposes a remote WCF service to COM clients. Each public method forwards its arguments to the
 * channel in com, turning COM variants into object arrays on the way in and back on the way out.
 * Set_Appserver builds that channel, and ProgramLogin keeps its input so that InicializaServer can
 * rebuild the channel and log in again. Some methods then resend a call once after a communication
 * failure. Other failures reach the client as a COMException whose text is usually the exception
 * type name followed by a message.
 */
using Midas;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using KactusDiscovery;
using KSoNatleBD.ServiceReference;
using System.ServiceModel;

namespace KSoNatleBD
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("KSoNatleBD.KSoNatle")]
    [Guid("62C26A5B-BB37-4C6E-8F63-E346C64DE778")]
    public class KSoNatle : IKSoNatle, IAppServer, IDisposable
    {
        /// <summary>
        /// Channel created by Set_Appserver and null until then, so a call made earlier raises a
        /// NullReferenceException that the final catch turns into a COMException starting with
        /// System.NullReferenceException.
        /// </summary>
        private ServiceReference.IKSoNatleWCF com;
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object value = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                // A null result becomes DBNull.Value, which a COM client receives as a null
                // variant rather than an empty one.
                return value== null? DBNull.Value: value;
            }
            catch (FaultException exception)
            {
                // FaultException derives from CommunicationException, so this clause must stay
                // first: a server fault passes on its own message and never triggers a reconnect.
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Rebuilds the channel, replays the login and sends the same delta once more; if
                // this second call throws, the exception leaves the method unwrapped, because
                // sibling catch clauses do not cover code inside a catch.
                InicializaServer();
                object value = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return value == null ? DBNull.Value : value;                
            }
            catch (TimeoutException exception)
            {
                // A timeout reconnects but does not resend: the server may already have applied
                // the delta before the call timed out.
                InicializaServer();
                // The type name is joined directly to Message with no space between them.
                throw new COMException(exception.GetType().FullName + Message);
            }
            catch (Exception exception) {
                throw new COMException( exception.GetType().FullName + exception.Message);
            }
        }
        
        /// <summary>
        /// Fetches records from the named provider after shaping Params into the object array the
        /// service contract needs.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if (CommandText == null) { CommandText = ""; }
            // Params is normalised in two steps: DBNull becomes an empty string, then any value
            // that is not already an object array is wrapped in a one-element array, so 7 is sent
            // as { 7 } and DBNull as { "" }.
            if (Params is DBNull) {Params = ""; }
             object[] arrParams;
             if (Params is object[] && !(Params is DBNull))
             { arrParams = (object[])Params; }
             else {arrParams = new object[1]; arrParams[0] = Params;}

             try
             {
                 object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParams, ref OwnerData);
                 // The caller's Params is reset to an empty string, so nothing the service returns
                 // through arrParams reaches the COM client.
                 Params = "";
                 return result;
             }
             catch (FaultException exception)
             {
                 throw new COMException(exception.Message);
             }
             catch (System.ServiceModel.CommunicationException)
             {
                 InicializaServer();
                 object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParams, ref OwnerData);
                 Params = "";
                 return result;
             }
             catch (TimeoutException)
             {
                 // Unlike AS_ApplyUpdates, a timeout here reconnects and resends the read, just as
                 // a communication error does.
                 InicializaServer();
                 object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParams, ref OwnerData);
                 Params = "";
                 return result;
             }
             catch (Exception exception)
             {
                 throw new COMException(exception.GetType().FullName + exception.Message);
             }             
          
        }
        /// <summary>
        /// Fixed text placed after the exception type name for timeouts and some communication
        /// errors, joined with no separator in the AS_ methods and Generic and after two spaces in
        /// the other methods.
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        public object AS_DataRequest(string ProviderName, object Data)
        {
             
            object[] dataIn;
            // This cast sits outside the try, so a value that is neither DBNull nor an object
            // array throws an InvalidCastException that reaches the caller without being wrapped
            // in a COMException.
            if (!(Data is DBNull)){ dataIn = (object[])Data; }
            else { dataIn = new object[1]; dataIn[0] = ""; }
            try
            {
                return com.AS_DataRequest(ProviderName, dataIn);
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, dataIn);
            }
            catch (TimeoutException exception)
            {
                // A timeout here does not reconnect; only a communication error does.
                throw new COMException(exception.GetType().FullName + Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + exception.Message);
            }  
        }

        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + exception.Message);
            }  
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + exception.Message);
            }  
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                    return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + exception.Message);
            }  
        }

        /// <summary>
        /// Params and OwnerData go to the service by reference and may come back changed.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                // Unlike the read calls, a communication error here neither reconnects nor
                // resends; the client gets only the channel's message.
                throw new COMException(exception.Message);
            }
            catch (TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + exception.Message);
            }  
        }


        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                // The raw input is stored before the cast so InicializaServer can replay this
                // login, and it stays stored even if the cast or the call then fails.
                g_data_in = p_data_in;
                object[] data_in = (object[])p_data_in;
                object[] data_out;
                int value = com.ProgramLogin(data_in, out data_out, out p_txtError);
                p_data_out = data_out;
                return value;
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                // Connection failures and timeouts do not throw: the caller gets status 0, the
                // number 0 as output and the exception message as error text. InicializaServer
                // treats only a status of 1 as failure, so it carries on after such a result.
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (TimeoutException ex) 
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (Exception exception)
            {
                throw new COMException(exception.Message);
            }  
        }

        public int Generic(object pDataIN, out object pDataOUT)
        {   
            object[] dataIn;
             // DBNull becomes a one-element array holding an empty string; any other value is cast
             // outside the try, so an input that is not an object array throws
             // InvalidCastException unwrapped.
             if (pDataIN is DBNull) { dataIn = new object[1]; dataIn[0] = ""; }
             else {  dataIn = (object[])pDataIN; }
            try
            {
                object[] dataOut;
                int value = com.Generic(dataIn, out dataOut);
                pDataOUT = dataOut;
                return value;
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                // Generic never reconnects, and both this case and a timeout report Message
                // instead of the original exception text.
                throw new COMException(exception.GetType().FullName + Message);
            }
            catch (TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + exception.Message);
            }  
        }

        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                // Communication errors and timeouts both report the type name, two spaces and
                // Message, hiding the original exception text; nothing is retried.
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + exception.Message);
            }  
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + exception.Message);
            }  
        }

        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                // The cast is inside the try, so an argument that is not an object array becomes a
                // COMException naming System.InvalidCastException.
                object[] dataIN = (object[])pArrPrograma;
                object[] dataOUT;
                com.BuscarPathProgramaArreglo(dataIN,pStParams, pStTipUsua, pStCodUsua,out dataOUT);
                pDataOUT = dataOUT;
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + exception.Message);
            }  
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] dataIn = (object[])pDataIN;
                return com.GenerarRMT(dataIn);
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + exception.Message);
            }  
        }

        /// <summary>
        /// Failures of every kind, including a bad cast, become a COMException, and none is
        /// retried.
        /// </summary>
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] dataIn = (object[])pDataIN;
                com.AsignaEmpresa(dataIn);
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + exception.Message);
            }  
        }
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] dataIN = (object[])pDataIN;
                object[] dataOut;
                int value = com.EjecutarSQL(dataIN, out dataOut, out pStError);
                pDataOUT = dataOut;
                return value;
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Rebuilds the channel, replays the login and sends the statement once more with
                // the same input; an exception from this second call is not wrapped.
                InicializaServer();
                object[] dataIN = (object[])pDataIN;
                object[] dataOut;
                int value = com.EjecutarSQL(dataIN, out dataOut, out pStError);
                pDataOUT = dataOut;
                return value;
            }
            catch (TimeoutException exception)
            {
                // A timeout reconnects but does not run the statement again: the server may
                // already have run it before the call timed out.
                InicializaServer();
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + exception.Message);
            }  
        }

        /// <summary>
        /// Input of the last ProgramLogin call, replayed by InicializaServer; null until a login
        /// has been made.
        /// </summary>
        private object g_data_in;
        /// <summary>
        /// These receive the output and error text of a replayed login; only g_Txterror is read
        /// afterwards.
        /// </summary>
        private object g_data_out;
        private string g_Txterror;
        /// <summary>
        /// Rebuilds the channel from the stored host and port and repeats the last login, so
        /// Set_Appserver and ProgramLogin must have run before. Because the replay goes through
        /// ProgramLogin, a connection failure or timeout during it yields status 0 instead of an
        /// exception.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_host, g_port);
            // A status of 1 from the replayed login stops the retry with a COMException carrying
            // the service's error text; any other status lets the caller resend its request.
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1) { throw new COMException(g_Txterror); }        
        }
        private string g_host, g_port;
        /// <summary>
        /// Stores the endpoint that InicializaServer reuses and replaces com with a new channel
        /// from ServiceWrapper; it does not log in, which is left to ProgramLogin or
        /// InicializaServer.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public void Set_Appserver(string host, string port)
        {
            g_host = host;
            g_port = port;
            // Each call aborts the previous channel, which may be faulted, before replacing it.
            if (com != null) { ((IClientChannel)com).Abort(); }
            com =  (new ServiceWrapper<KSoNatleBD.ServiceReference.IKSoNatleWCF>(host, port)).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }
  
        /// <summary>
        /// A faulted channel is aborted rather than closed, since closing a faulted WCF channel
        /// throws.
        /// </summary>
        public void Dispose()
        {
            if(com!=null)
            {
                if (((IClientChannel)com).State == CommunicationState.Faulted) { ((IClientChannel)com).Abort();}
                else { ((ICommunicationObject)com).Close(); }
            }
        }
    }
}
