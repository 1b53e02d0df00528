/*
 * Runs the WADM_SEL_SAM stored procedure and returns its rows in an OperationResult. The
 * two-argument List forwards to the four-argument one with page and row count 0, which selects the
 * unpaged execution path. Status and message come back through the output parameters at positions
 * 1 and 2, and exceptions inside the try are stored on OperationException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;



namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public class SamDo
    {
        
        #region List
        /// <summary>
        /// Behaves the same as calling List(pConnInfo, pFieldValues, 0, 0), so the results are
        /// always unpaged.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues) 
        {
            return List(pConnInfo, pFieldValues, 0, 0);
        }
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            OperationResult oRes = new OperationResult();
            List<IDataParameter> oParams = new List<IDataParameter>();

            // The database is created before the try, so a failure opening it reaches the caller
            // directly.
            CYREVIA.Framework.DataBase.DataBase oDB = Instance.CreateDatabase(pConnInfo);
            try 
            {
                SqlQuery oSql = new SqlQuery(oDB, "WADM_SEL_SAM");

                IDataParameter oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PROC_VERSION";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = 15001;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_RESULT";
                oParam.Direction = ParameterDirection.Output;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                ((OracleParameter)oParam).Size = 1000;
                oParam.ParameterName = "P_RESULT_MSG";
                oParam.Direction = ParameterDirection.Output;
                oParams.Add(oParam);

                // The cursor is added last. The checks below depend on P_RESULT and P_RESULT_MSG
                // being the second and third parameters.
                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Cursor;
                oParam.ParameterName = "P_CUR";
                oParam.Direction = ParameterDirection.Output;
                oParams.Add(oParam);

                oSql.Parameters.AddRange(oParams);
                // Both arguments must be zero for the unpaged call. A pair such as (1, 0) or (0,
                // 50) still takes the paged overload.
                if(pPage == 0 && pRowCount == 0)
                    oRes.ReturnObject = oSql.ExecuteDataTableProc();
                else
                    oRes.ReturnObject = oSql.ExecuteDataTableProc(pPage, pRowCount);
                // A nonzero status adds the message as an error while keeping whatever table the
                // call returned.
                if (oSql.Parameters[1].Value.ToString() != "0")
                    oRes.AddErrorMessage(oSql.Parameters[2].Value.ToString());
            }
            catch (Exception oEx)
            {
                oRes.OperationException = new SerializableException(oEx);
            }
            return oRes;
        }
        #endregion
    }
}
