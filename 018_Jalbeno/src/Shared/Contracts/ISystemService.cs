using System.ServiceModel;

namespace Jalbeno.Shared.Contracts
{
    /// <summary>
    /// System/Diagnostic služba.
    /// </summary>
    [ServiceContract]
    public interface ISystemService
    {
        /// <summary>
        /// Vrací informace o spuštěné instanci Aplikace.
        /// </summary>
        [OperationContract]
        GetServiceInfoResponse GetServiceInfo();

        /// <summary>
        /// Manuálně vyprázdní cache serveru.
        /// </summary>
        [OperationContract]
        void ClearCache();
    }
}
