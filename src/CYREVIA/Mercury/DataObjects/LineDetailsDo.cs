/*
 * Wraps two stored procedures for line detail rows in the same shape as the frequency data object:
 * static methods that report through an OperationResult instead of throwing. List creates a
 * database from connection information and passes optional filters on P_LM_ID, P_LD_ID and
 * P_LD_STATUS. It adds output slots for a result code, a message and a cursor, then returns the
 * rows, paged or not. Save runs in the caller's transaction, sends every line detail field with
 * P_LD_ID as input-output, and returns the value left in that slot. Outputs are read back by
 * index, so the order of the Add calls must be kept.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OracleClient;
    using CYREVIA.Framework;
    using CYREVIA.Framework.DataBase;
    using System;

    /// <summary>
    /// Holds no fields; every call builds a fresh query and parameter list, so separate calls share
    /// nothing through this class.
    /// </summary>
    public static class LineDetailsDo
    {
        /// <summary>
        /// Keys in pFieldValues come from LineDetailsTd, and any filter left out becomes a NULL
        /// argument. pPage and pRowCount both zero request the unpaged call.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, Int32 pPage, Int32 pRowCount)
        {
            var vResult = new OperationResult();
            var vParameters = new List<IDataParameter>();
            Int32 vResultok = 0;
            string vResultMsg = string.Empty;
            Data vDataResult = null;

            // Created before the try, so a failure to create the database propagates to the caller
            // instead of landing in OperationException.
            var vDB = Instance.CreateDatabase(pConnInfo);
            try
            {
                // Runs without a transaction, on the database built from pConnInfo.
                var vSqlQuery = new SqlQuery(vDB, "WADM_SEL_LINEDETAILS");

                var arParam = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                arParam.ParameterName = "P_PROC_VERSION";
                arParam.Direction = ParameterDirection.Input;
                // Index 0 in the list; P_RESULT and P_RESULT_MSG follow at 1 and 2, and the check
                // after execution reads those indexes directly.
                arParam.Value = "13001";
                vParameters.Add(arParam);

                arParam = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                arParam.ParameterName = "P_RESULT";
                arParam.Direction = ParameterDirection.Output;
                arParam.Value = vResultok;
                vParameters.Add(arParam);
                arParam = vSqlQuery.DataBase.CreateParameter();

                ((OracleParameter)arParam).OracleType = OracleType.VarChar;
                ((OracleParameter)arParam).Size = 1000;
                // Output buffer for the message, sized 1000 here and 200 in Save.
                arParam.ParameterName = "P_RESULT_MSG";
                arParam.Direction = ParameterDirection.Output;
                arParam.Value = vResultMsg;
                vParameters.Add(arParam);

                arParam = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)arParam).OracleType = OracleType.Int32;
                arParam.ParameterName = "P_LM_ID";
                arParam.Direction = ParameterDirection.Input;
                // The value passes through DBToDecimal into an Int32 parameter; a missing key
                // sends DBNull.
                if (pFieldValues.ContainsKey(TableDefinitions.LineDetailsTd._LM_ID))
                    arParam.Value = pFieldValues[TableDefinitions.LineDetailsTd._LM_ID].DBToDecimal();
                else        
                    arParam.Value = DBNull.Value;
                vParameters.Add(arParam);


                arParam = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)arParam).OracleType = OracleType.Int32;
                arParam.ParameterName = "P_LD_ID";
                arParam.Direction = ParameterDirection.Input;
                // Same optional pattern as P_LM_ID, so the caller may supply either filter, both
                // or neither.
                if (pFieldValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_ID))
                    arParam.Value = pFieldValues[TableDefinitions.LineDetailsTd._LD_ID].DBToDecimal();
                else
                    arParam.Value = DBNull.Value;
                vParameters.Add(arParam);
               

                arParam = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)arParam).OracleType = OracleType.Char;
                arParam.ParameterName = "P_LD_STATUS";
                arParam.Direction = ParameterDirection.Input;
                // The status is sent as the text produced by ToString.
                if (pFieldValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_STATUS))
                    arParam.Value = pFieldValues[TableDefinitions.LineDetailsTd._LD_STATUS].ToString();
                else
                    arParam.Value = DBNull.Value;
                vParameters.Add(arParam);

                arParam = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)arParam).OracleType = OracleType.Cursor;
                // Output only: vDataResult is null, so no value goes in through this slot.
                arParam.ParameterName = "P_CUR";
                arParam.Direction = ParameterDirection.Output;
                arParam.Value = vDataResult;
                vParameters.Add(arParam);

                vSqlQuery.Parameters.AddRange(vParameters);
                // For example, pPage 1 with pRowCount 50 takes the paged overload, and so does
                // pPage 0 with pRowCount 50, since only both zero selects the unpaged call.
                if (pPage == 0 && pRowCount == 0)
                    vResult.ReturnObject = vSqlQuery.ExecuteDataTableProc();
                else
                    vResult.ReturnObject = vSqlQuery.ExecuteDataTableProc(pPage, pRowCount);
                
                // ReturnObject is already set when this runs, so rows and an error can come back
                // together. Only the exact code "1" becomes an error here, whereas Save rejects
                // any code other than "0".
                if (vSqlQuery.Parameters[1].Value.ToString() == "1")      
                    vResult.AddErrorMessage(vSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // Any exception after the database is created is kept on the result, and
                // ReturnObject stays unassigned if execution never finished.
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Saves one line detail row inside pTransaction without committing or rolling back, so the
        /// caller owns the outcome. Every field except P_FL_UPDONLYSTATUS is optional and is sent
        /// as NULL when its key is missing. On success the procedure's message is not passed on,
        /// unlike the frequency Save, which forwards a non-empty message.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            var vResult = new OperationResult();
            IDataParameter arParam;
            var vParameters = new List<IDataParameter>();

            SqlQuery vSqlQuery = null;
            if (vResult.IsValid)
            {
                try
                {
                    // Using pTransaction ties this call to the caller's other work in the same
                    // transaction.
                    vSqlQuery = new SqlQuery(pTransaction, "WADM_ADD_LINEDETAILS");

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                    arParam.ParameterName = "P_PROC_VERSION";
                    arParam.Direction = ParameterDirection.Input;
                    arParam.Value = "13001";
                    vParameters.Add(arParam);
                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                    arParam.ParameterName = "P_RESULT";
                    arParam.Direction = ParameterDirection.Output;
                    arParam.Value = 0;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)arParam).Size = 200;
                    arParam.ParameterName = "P_RESULT_MSG";
                    arParam.Direction = ParameterDirection.Output;
                    arParam.Value = string.Empty;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                    arParam.ParameterName = "P_LD_ID";
                    // InputOutput at index 3: a known id is sent in, a missing one goes as DBNull,
                    // and whatever the procedure leaves in the slot is what Save returns.
                    arParam.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_ID))
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LD_ID].DBToDecimal();
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                    arParam.ParameterName = "P_LM_ID";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LM_ID))
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LM_ID].DBToDecimal();
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.VarChar;
                    arParam.ParameterName = "P_LD_DESC";
                    arParam.Direction = ParameterDirection.Input;
                    // Text fields such as P_LD_DESC, P_LD_DESCSHORT and P_LD_EXTCODE go through
                    // ToString and have no Size set here.
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_DESC))
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LD_DESC].ToString();
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.VarChar;
                    arParam.ParameterName = "P_LD_DESCSHORT";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_DESCSHORT))
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LD_DESCSHORT].ToString();
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.Char;
                    arParam.ParameterName = "P_LD_STATUS";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_STATUS))
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LD_STATUS].ToString();
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                    arParam.ParameterName = "P_LDT_CODE";
                    arParam.Direction = ParameterDirection.Input;
                    // P_LDT_CODE, P_LD_TPINTCODE, P_LD_SECTIONSQTY and P_LD_PBMULTFACT all pass
                    // through DBToDecimal into UInt32 parameters.
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LDT_CODE))
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LDT_CODE].DBToDecimal();
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                    arParam.ParameterName = "P_LD_TPINTCODE";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_TPINTCODE))
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LD_TPINTCODE].DBToDecimal();
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                    arParam.ParameterName = "P_LD_SECTIONSQTY";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_SECTIONSQTY))
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LD_SECTIONSQTY].DBToDecimal();
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                    arParam.ParameterName = "P_LD_PBMULTFACT";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_PBMULTFACT))
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LD_PBMULTFACT].DBToDecimal();
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.VarChar;
                    arParam.ParameterName = "P_LD_EXTCODE";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_EXTCODE))
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LD_EXTCODE].ToString();
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.Int32;
                    arParam.ParameterName = "P_LD_DISTANCEOUTWARD";
                    arParam.Direction = ParameterDirection.Input;
                    // Both distance parameters are Int32, unlike the UInt32 numeric fields above;
                    // the braces here do not change the branch.
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_DISTANCEOUTWARD))
                    {
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LD_DISTANCEOUTWARD].DBToDecimal();
                    }
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.Int32;
                    arParam.ParameterName = "P_LD_DISTANCEBACKWARD";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_DISTANCEBACKWARD))
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LD_DISTANCEBACKWARD].DBToDecimal();
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.Int32;
                    arParam.ParameterName = "P_LDRNG_ID";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LDRNG_ID))
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LDRNG_ID].DBToDecimal();
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.DateTime;
                    arParam.ParameterName = "P_LD_REGDATE";
                    arParam.Direction = ParameterDirection.Input;
                    // A missing P_LD_REGDATE goes as NULL; this code does not supply a current
                    // time.
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_REGDATE))
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LD_REGDATE].DBToDateTime();
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.VarChar;
                    arParam.ParameterName = "P_LD_REGUSER";
                    arParam.Direction = ParameterDirection.Input;
                    // The user text comes only from pValues; this method reads no identity of its
                    // own.
                    if (pValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_REGUSER))
                        arParam.Value = pValues[TableDefinitions.LineDetailsTd._LD_REGUSER].ToString();
                    else
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.Number;
                    arParam.ParameterName = "P_FL_UPDONLYSTATUS";
                    arParam.Direction = ParameterDirection.Input;
                    // No ContainsKey check here, so pValues must contain this flag, while every
                    // other field falls back to DBNull.
                    arParam.Value = pValues[TableDefinitions.LineDetailsTd._FL_UPDONLYSTATUS].DBToDecimal();
                    vParameters.Add(arParam);

                    // After this call the indexes follow the Add order: 1 is P_RESULT, 2
                    // P_RESULT_MSG and 3 P_LD_ID, and the check below relies on it.
                    vSqlQuery.Parameters.AddRange(vParameters);
                    vSqlQuery.ExecuteNonQueryProc();

                    // Any code other than "0" is a failure: codes 1 and 2 both add P_RESULT_MSG as
                    // an error and leave ReturnObject unassigned. A code of "0" returns the raw
                    // value of P_LD_ID without conversion.
                    if (vSqlQuery.Parameters[1].Value.ToString() != "0")
                        vResult.AddErrorMessage(vSqlQuery.Parameters[2].Value.ToString());
                    else
                        vResult.ReturnObject = vSqlQuery.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    // Exceptions from building parameters or from execution are wrapped here
                    // instead of thrown, and the transaction is left to the caller.
                    vResult.OperationException = new SerializableException(ex);
                }
            }
            return vResult;
        }
    }
}
