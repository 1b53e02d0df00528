/*
 * Runs Oracle stored procedures that read and write operator-group records, and hands every
 * outcome back inside an OperationResult instead of throwing. The two paginated and by-id List
 * overloads both call WADM_SEL_POS_OPERATORGROUPS, and Save calls WADM_ADD_POS_OPERATORGROUPS
 * within a caller-supplied transaction. Each method builds its parameter list in a fixed order,
 * runs the procedure, then reads the outputs back by position: index 1 is the result code, index 2
 * is the message, and in Save index 3 is the group id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Camada de acesso aos dados de POSTOS - GRUPOS DE OPERADORES
    /// </summary>
    public static class PosOperatorGroupsDo
    {
        /// <summary>
        /// Buscar os dados de um POSTOS - GRUPOS DE OPERADORES
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            // Passing page 0 and row count 0 makes the paginated overload run the unpaged query
            // and return every matching row.
            return PosOperatorGroupsDo.List(pConnInfo, pValues, 0, 0);
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues, Int32 pPage, Int32 pRowCount)
        {
            OperationResult vRetorno = new OperationResult();
            List<IDataParameter> vParameters = new List<IDataParameter>();
            // The database is created before the try block, so an exception raised here reaches
            // the caller instead of being stored in the result.
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery vQuery = new SqlQuery(vDataBase, "WADM_SEL_POS_OPERATORGROUPS");

                // The parameters must be added in exactly this order, because the result code and
                // message are later read by index rather than by name.
                IDataParameter vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.UInt32;
                vParameter.ParameterName = "P_PROC_VERSION";
                vParameter.Direction = ParameterDirection.Input;
                // The same version value is sent by all three procedure calls in this class.
                vParameter.Value = 11001;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // P_RESULT ends up at index 1 of the parameter collection, and the status check
                // after execution reads it there.
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameter).Size = 1000;
                // P_RESULT_MSG sits at index 2 and has a size set on it, so the provider can hold
                // an output message of up to 1000 characters.
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.UInt32;
                vParameter.ParameterName = "P_POG_ID";
                vParameter.Direction = ParameterDirection.Input;
                // Each filter is optional. When a key is missing from pValues, DBNull is sent
                // instead, so the procedure receives a null for that filter.
                if (pValues.ContainsKey(PosOperatorGroupsTd._POG_ID))
                    vParameter.Value = pValues[PosOperatorGroupsTd._POG_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                vParameter.ParameterName = "P_POG_DESC";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(PosOperatorGroupsTd._POG_DESC))
                    vParameter.Value = pValues[PosOperatorGroupsTd._POG_DESC].ToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Char;
                vParameter.ParameterName = "P_POG_STATUS";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(PosOperatorGroupsTd._POG_STATUS))
                    vParameter.Value = pValues[PosOperatorGroupsTd._POG_STATUS].ToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Cursor;
                // The cursor output carries the row set that ExecuteDataTableProc returns as the
                // table.
                vParameter.ParameterName = "P_CUR";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vQuery.Parameters.AddRange(vParameters);

                // Paging is skipped only when both arguments are zero. For example, page 2 with 50
                // rows, or page 0 with 10 rows, both take the paged call.
                if (pPage == 0 && pRowCount == 0)
                    vRetorno.ReturnObject = vQuery.ExecuteDataTableProc();
                else
                    vRetorno.ReturnObject = vQuery.ExecuteDataTableProc(pPage, pRowCount);

                // The call counts as failed only when the result code is exactly "1". The table is
                // stored before this check, so a failed call can still return a ReturnObject along
                // with the error message.
                if (vQuery.Parameters[1].Value.ToString() == "1")
                    vRetorno.AddErrorMessage(vQuery.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                // Any exception, including one thrown by the cast to OracleParameter, is wrapped
                // and stored. In that case ReturnObject stays unset if execution never finished.
                vRetorno.OperationException = new SerializableException(e);
            }

            return vRetorno;
        }

        /// <summary>
        /// Runs the same select as the paginated overload, but sends the id directly and leaves the
        /// description and status filters null. Paging is not available here.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, Decimal pPOG_ID)
        {
            OperationResult vRetorno = new OperationResult();
            List<IDataParameter> vParameters = new List<IDataParameter>();

            DataTable vDataTable = null;

            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                // The procedure name and parameter order match the paginated overload, so changes
                // to the procedure's signature must be made in both places.
                SqlQuery vQuery = new SqlQuery(vDataBase, "WADM_SEL_POS_OPERATORGROUPS");

                IDataParameter vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.UInt32;
                vParameter.ParameterName = "P_PROC_VERSION";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = 11001;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameter).Size = 1000;
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.UInt32;
                vParameter.ParameterName = "P_POG_ID";
                vParameter.Direction = ParameterDirection.Input;
                // The id is sent as given, so a caller cannot pass a null id through this
                // overload.
                vParameter.Value = pPOG_ID;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                vParameter.ParameterName = "P_POG_DESC";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Char;
                vParameter.ParameterName = "P_POG_STATUS";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Cursor;
                vParameter.ParameterName = "P_CUR";
                vParameter.Direction = ParameterDirection.Output;
                // vDataTable is still null at this point; the table returned to the caller comes
                // from the ExecuteDataTableProc call below.
                vParameter.Value = vDataTable;
                vParameters.Add(vParameter);

                vQuery.Parameters.AddRange(vParameters);

                vDataTable = vQuery.ExecuteDataTableProc();

                vRetorno.ReturnObject = vDataTable;
                // The error rule matches the paginated overload: only "1" adds the message, and
                // the table is returned either way.
                if (vQuery.Parameters[1].Value.ToString() == "1")
                    vRetorno.AddErrorMessage(vQuery.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                // An exception is caught here and returned in the result instead of propagating.
                vRetorno.OperationException = new SerializableException(e);
            }

            return vRetorno;
        }

        /// <summary>
        /// Criar/Editar os dados de um POSTOS - GRUPOS DE OPERADORES
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // Inserts or updates one record through WADM_ADD_POS_OPERATORGROUPS. When the call
            // succeeds, ReturnObject holds the id that the procedure hands back.
            OperationResult vRetorno = new OperationResult();
            IDataParameter vParameter;
            List<IDataParameter> vParameters = new List<IDataParameter>();
            SqlQuery vQuery = null;

            try
            {
                // The query is bound to the caller's transaction, so committing or rolling back is
                // the caller's job, and this method never ends the transaction itself.
                vQuery = new SqlQuery(pTransaction, "WADM_ADD_POS_OPERATORGROUPS");

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.UInt32;
                vParameter.ParameterName = "P_PROC_VERSION";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = 11001;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameter).Size = 200;
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.UInt32;
                vParameter.ParameterName = "P_POG_ID";
                // P_POG_ID is both input and output. It sends the existing id, or DBNull when no
                // id is given, and after execution it holds the id read at index 3.
                vParameter.Direction = ParameterDirection.InputOutput;
                if (pValues.ContainsKey(PosOperatorGroupsTd._POG_ID))
                    vParameter.Value = pValues[PosOperatorGroupsTd._POG_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                vParameter.ParameterName = "P_POG_DESC";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(PosOperatorGroupsTd._POG_DESC))
                    vParameter.Value = pValues[PosOperatorGroupsTd._POG_DESC].ToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                // Status goes out as VarChar here, while the List overloads send it as Char.
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                vParameter.ParameterName = "P_POG_STATUS";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(PosOperatorGroupsTd._POG_STATUS))
                    vParameter.Value = pValues[PosOperatorGroupsTd._POG_STATUS].ToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.DateTime;
                vParameter.ParameterName = "P_POG_REGDATE";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(PosOperatorGroupsTd._POG_REGDATE))
                    vParameter.Value = pValues[PosOperatorGroupsTd._POG_REGDATE].DBToDateTime();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                vParameter.ParameterName = "P_POG_REGUSER";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(PosOperatorGroupsTd._POG_REGUSER))
                    vParameter.Value = pValues[PosOperatorGroupsTd._POG_REGUSER].ToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // This is an optional numeric flag passed straight to the procedure; DBNull is
                // sent when the key is absent.
                vParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(PosOperatorGroupsTd._FL_UPDONLYSTATUS))
                    vParameter.Value = pValues[PosOperatorGroupsTd._FL_UPDONLYSTATUS].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);


                // After this AddRange, index 3 is P_POG_ID, which the success branch below depends
                // on.
                vQuery.Parameters.AddRange(vParameters);
                // No result set is expected; all outcomes come back through the output parameters.
                vQuery.ExecuteNonQueryProc();

                // Save is stricter than List. Any code other than "0", such as "1" or "-1", counts
                // as an error, and in that case no id is returned.
                if (vQuery.Parameters[1].Value.ToString() != "0")
                    vRetorno.AddErrorMessage(vQuery.Parameters[2].Value.ToString());
                else
                    vRetorno.ReturnObject = vQuery.Parameters[3].Value;
            }
            catch (Exception e)
            {
                // A failure while building parameters or running the procedure is stored here, and
                // the transaction is left for the caller to handle.
                vRetorno.OperationException = new SerializableException(e);
            }

            // Callers must check the error messages and OperationException on the result, because
            // this method reports failure only through them.
            return vRetorno;
        }
    }
}
