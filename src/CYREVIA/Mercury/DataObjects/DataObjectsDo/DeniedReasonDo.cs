using System;
using System.Data;
using System.Data.OracleClient;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Rotinas do banco de dados para acesso aos motivos de rejeição do CRM
    /// </summary>
    public class DeniedReasonDo
    {
        #region Select Methods

        /// <summary>
        /// Método que retorna a lista de motivos de rejeição do CRM
        /// </summary>
        /// <param name="pConnInfo">Configuração da conexão</param>
        /// <param name="pFieldValues">Filtros</param>
        /// <returns>Resultado da operação contendo lista de motivos de rejeição</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // Passing 0 and 0 for page and row count asks for every row, with no paging.
            return List(pConnInfo, pFieldValues, 0, 0);
        }

        /// <summary>
        /// Método que retorna a lista de motivos de rejeição do CRM
        /// </summary>
        /// <param name="pConnInfo">Configuração da conexão</param>
        /// <param name="pFieldValues">Filtros</param>
        /// <param name="pPage">Página atual</param>
        /// <param name="pRowCount">Quantidade de registros por página</param>
        /// <returns>Resultado da operação contendo lista de motivos de rejeição</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            // Lists the CRM denial reasons, optionally filtered by DRM_ID. The outcome is reported
            // on the result rather than thrown.
            OperationResult result = new OperationResult();
            List<IDataParameter> params_ = new List<IDataParameter>();

            DataBase db = pConnInfo.CreateDatabase();

            try
            {
                SqlQuery dbq = new SqlQuery(db, "WADM_SEL_DENIEDREASON");

                IDataParameter dbParam;
                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Number;
                dbParam.ParameterName = "P_PROC_VERSION";
                dbParam.Direction = ParameterDirection.Input;
                // Unlike the other files, the version here is sent as a number rather than a
                // string.
                dbParam.Value = 15001;
                params_.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Number;
                dbParam.ParameterName = "P_RESULT";
                dbParam.Direction = ParameterDirection.Output;
                // No initial value is set on this output. The procedure supplies it.
                params_.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.VarChar;
                ((OracleParameter)dbParam).Size = 1000;
                dbParam.ParameterName = "P_RESULT_MSG";
                dbParam.Direction = ParameterDirection.Output;
                params_.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Number;
                dbParam.ParameterName = "P_DRM_ID";
                dbParam.Direction = ParameterDirection.Input;

                if (pFieldValues.ContainsKey(DeniedReasonTd._DRM_ID))
                    dbParam.Value = pFieldValues[DeniedReasonTd._DRM_ID].DBToDecimal();
                else
                    dbParam.Value = DBNull.Value;
                params_.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Cursor;
                dbParam.ParameterName = "P_CUR";
                dbParam.Direction = ParameterDirection.Output;
                params_.Add(dbParam);

                dbq.Parameters.AddRange(params_);

                // The page and row count both have to be zero to get every row. A zero in only one
                // of them still goes to the paged call.
                if (pPage == 0 && pRowCount == 0)
                    result.ReturnObject = dbq.ExecuteDataTableProc();
                else
                    result.ReturnObject = dbq.ExecuteDataTableProc(pPage, pRowCount);

                // Any nonzero result code adds the procedure's message as an error, even when rows
                // were returned.
                if (dbq.Parameters[1].Value.ToString() != "0")
                    result.AddErrorMessage(dbq.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }
        #endregion
    }
}
