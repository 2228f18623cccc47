/*
 * Declares the COM-visible contract, under a fixed interface GUID, through which COM clients reach
 * the login, server date, SQL and general-request calls that KSoNatle forwards to the remote
 * service.
 */
using System;
using System.Runtime.InteropServices;
using KSoNatleBD.ServiceReference;
using System.ServiceModel;


namespace KSoNatleBD
{
    [Guid("13E0F6A2-BBF0-41F6-B091-033412E69900")]
    [ComVisible(true)]
    public interface IKSoNatle
    {
        /// <summary>
        /// The implementation keeps this host and port and reuses them to reconnect, so this call
        /// comes before the others.
        /// </summary>
        void Set_Appserver(string host, string port);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }

}
