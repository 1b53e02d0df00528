using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Thin facade that forwards every call to SCMMonitoringDo unchanged, so filtering, paging and
    /// error handling come from that layer, not this one.
    /// </summary>
    public static class SCMMonitoring
    {
        /// <summary>
        /// Retorna os dados do SCM Monitoring
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pFilterValues">Filtros</param>
        /// <returns>Retorna os dados do SCM Monitoring</returns>
        public static OperationResult GetSCMMonitoringData(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            // No try/catch here: any exception thrown by the data layer reaches the caller instead
            // of being wrapped in the result.
            return SCMMonitoringDo.GetSCMMonitoringData(pConnInfo, pFilterValues);
        }

        /// <summary>
        /// Retorna as séries de crédito disponíveis
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pFilterValues">Filtros</param>
        /// <returns>Retorna as séries de crédito disponíveis</returns>
        public static OperationResult ListCreditSeries(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return SCMMonitoringDo.ListCreditSeries(pConnInfo, pFilterValues);
        }

        /// <summary>
        /// Retorna as configurações dos thresholds de crédito
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pFilterValues">Filtros</param>
        /// <returns>Retorna as configurações dos thresholds de crédito</returns>
        public static OperationResult ListThresholdConfig(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return SCMMonitoringDo.ListThresholdConfig(pConnInfo, pFilterValues);
        }
    }
}
