/*
 * Handles rows that tie a POS device to a line detail, within a caller's transaction. Insert takes
 * the next id from the table's sequence, writes it into the caller's values and returns it.
 * InsertPosDevicexLineDetails instead calls a stored procedure that creates the row and reports
 * the id through an output parameter, throwing on a negative id. Update matches on the id. Delete
 * and Inactivate build filters from whichever of the id, line detail and device code the caller
 * supplies, then delete the rows or set their status to inactive. Except for the procedure call,
 * failures come back in an OperationResult instead of being thrown.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects
{
    public static class PosdeviceXLineDetailsDo
    {
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            // All four required-field checks run in turn against the same result.
            GenericDataObject.ValidateRequired(PosdeviceXLineDetailsTd._PDLD_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(PosdeviceXLineDetailsTd._PDLD_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(PosdeviceXLineDetailsTd._PDLD_REGUSER, pValues, pResult);
            GenericDataObject.ValidateRequired(PosdeviceXLineDetailsTd._PDLD_STATUS, pValues, pResult);
        }

        /// <summary>
        /// The parameter order differs from the other Insert methods in this document: the
        /// connection info comes before the transaction.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo, Transaction lTransaction)
        {
            OperationResult lResult = new OperationResult(PosdeviceXLineDetailsTd.TableName, "PosdeviceXLineDetails");
            ValidateInsert(pValues, lResult);

            if (lResult.IsValid)
            {
                try
                {
                    InsertCommand lInsert = new InsertCommand(PosdeviceXLineDetailsTd.TableName);

                    lResult.Trace("PosdeviceXLineDetailsDo: Pegando Sequence");
                    decimal vDeviceId = DataBaseSequence.GetNext(pInfo, PosdeviceXLineDetailsTd.SequenceName);

                    lResult.Trace("PosdeviceXLineDetailsDo: Adicionando campos ao objeto de insert");
                    // The new id is added to pValues before the loop so it passes the TableFields
                    // filter with the other fields; the caller's collection keeps it afterwards.
                    pValues.Add(PosdeviceXLineDetailsTd._PDLD_ID, vDeviceId);
                    foreach (DataField dbField in pValues.Keys)
                    {
                        // Unlike the other insert methods, each value is added with its ItemType,
                        // cast from DBType by numeric value.
                        if (PosdeviceXLineDetailsTd.TableFields.Contains(dbField))
                            lInsert.Fields.Add(dbField.Name, pValues[dbField], (ItemType)((int)dbField.DBType));
                    }
                    lResult.Trace("PosdeviceXLineDetailsDo: Executando o Insert");
                    lInsert.Execute(lTransaction);


                    // Set only after a successful Execute; the caller reads the new id from
                    // ReturnObject as a decimal.
                    lResult.ReturnObject = vDeviceId;
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }
            return lResult;
        }

        /// <summary>
        /// Throws instead of returning an OperationResult, so callers must catch. The transaction's
        /// database type picks Oracle or SQL Server parameter types for the two status outputs.
        /// </summary>
        public static decimal InsertPosDevicexLineDetails(DataFieldCollection pValues, Transaction pTransaction)
        {
            int p_t_resultado = 0;
            string p_t_resultado_desc = string.Empty;
            // The command text is the procedure name, which ExecuteNonQueryProc runs below.
            SqlQuery pSQL = new SqlQuery(pTransaction, "INS_POS_DEVICEXLINEDETAILS");

            IDataParameter lp_t_proc_versao = pSQL.DataBase.CreateParameter();
            lp_t_proc_versao.DbType = DbType.Decimal;
            lp_t_proc_versao.ParameterName = "P_PROC_VERSION";
            lp_t_proc_versao.Direction = ParameterDirection.Input;
            // A fixed value passed as P_PROC_VERSION; it is a string assigned to a Decimal
            // parameter, and the provider is left to convert it.
            lp_t_proc_versao.Value = "10001";

            IDataParameter lp_t_resultado = pSQL.DataBase.CreateParameter();
            // CreateParameter must return an OracleParameter on Oracle and a SqlParameter
            // otherwise, or these casts throw InvalidCastException.
            if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
            {
                ((OracleParameter)lp_t_resultado).OracleType = OracleType.UInt32;
            }
            else
            {
                ((System.Data.SqlClient.SqlParameter)lp_t_resultado).SqlDbType = SqlDbType.Int;
            }
            lp_t_resultado.ParameterName = "P_RESULT";
            lp_t_resultado.Direction = ParameterDirection.Output;
            // The initial values of output parameters are placeholders; the procedure supplies the
            // real values.
            lp_t_resultado.Value = p_t_resultado;

            IDataParameter lp_t_resultado_desc = pSQL.DataBase.CreateParameter();
            // The message output is sized to 200 on both providers, which bounds the message the
            // procedure can return.
            if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
            {
                ((OracleParameter)lp_t_resultado_desc).OracleType = OracleType.VarChar;
                ((OracleParameter)lp_t_resultado_desc).Size = 200;
            }
            else
            {
                ((System.Data.SqlClient.SqlParameter)lp_t_resultado_desc).SqlDbType = SqlDbType.VarChar;
                ((System.Data.SqlClient.SqlParameter)lp_t_resultado_desc).Size = 200;
            }
            lp_t_resultado_desc.ParameterName = "P_RESULT_MSG";
            lp_t_resultado_desc.Direction = ParameterDirection.Output;
            lp_t_resultado_desc.Value = p_t_resultado_desc;

            IDataParameter lp_t_pdld_id = pSQL.DataBase.CreateParameter();
            lp_t_pdld_id.DbType = DbType.Decimal;
            lp_t_pdld_id.ParameterName = "P_PDLD_ID";
            lp_t_pdld_id.Direction = ParameterDirection.Output;
            // Receives the id of the new row, read back after execution.
            lp_t_pdld_id.Value = 0;

            IDataParameter lp_t_pd_code = pSQL.DataBase.CreateParameter();
            lp_t_pd_code.DbType = DbType.Decimal;
            lp_t_pd_code.ParameterName = "P_PD_CODE";
            lp_t_pd_code.Direction = ParameterDirection.Input;
            // The device code and line detail id are read from pValues as decimals, while the user
            // and status are sent as text via ToString.
            lp_t_pd_code.Value = pValues[PosdeviceXLineDetailsTd._PD_CODE].DBToDecimal();

            IDataParameter lp_t_ld_id = pSQL.DataBase.CreateParameter();
            lp_t_ld_id.DbType = DbType.Decimal;
            lp_t_ld_id.ParameterName = "P_LD_ID";
            lp_t_ld_id.Direction = ParameterDirection.Input;
            lp_t_ld_id.Value = pValues[PosdeviceXLineDetailsTd._LD_ID].DBToDecimal();

            IDataParameter lp_t_pdld_reguser = pSQL.DataBase.CreateParameter();
            lp_t_pdld_reguser.DbType = DbType.String;
            lp_t_pdld_reguser.ParameterName = "P_PDLD_REGUSER";
            lp_t_pdld_reguser.Direction = ParameterDirection.Input;
            lp_t_pdld_reguser.Value = pValues[PosdeviceXLineDetailsTd._PDLD_REGUSER].ToString();

            IDataParameter lp_t_pdld_status = pSQL.DataBase.CreateParameter();
            lp_t_pdld_status.DbType = DbType.String;
            lp_t_pdld_status.ParameterName = "P_PDLD_STATUS";
            lp_t_pdld_status.Direction = ParameterDirection.Input;
            lp_t_pdld_status.Value = pValues[PosdeviceXLineDetailsTd._PDLD_STATUS].ToString();

            // All eight parameters are attached in this order before execution.
            pSQL.Parameters.Add(lp_t_proc_versao);
            pSQL.Parameters.Add(lp_t_resultado);
            pSQL.Parameters.Add(lp_t_resultado_desc);
            pSQL.Parameters.Add(lp_t_pdld_id);
            pSQL.Parameters.Add(lp_t_pd_code);
            pSQL.Parameters.Add(lp_t_ld_id);
            pSQL.Parameters.Add(lp_t_pdld_reguser);
            pSQL.Parameters.Add(lp_t_pdld_status);

            pSQL.ExecuteNonQueryProc();

            // A negative id is taken as failure and raised as an Exception without a message; for
            // example, -1 throws, while 0 or above is returned.
            if (Convert.ToDecimal(lp_t_pdld_id.Value) < 0)
            {
                throw new Exception();
            }

            return lp_t_pdld_id.Value.DBToDecimal();
        }

        public static OperationResult Update(DataFieldCollection pValues, ConnectionInfo pInfo, Transaction pTransaction)
        {
            OperationResult lResult = new OperationResult(PosdeviceXLineDetailsTd.TableName, "PosdeviceXLineDetails");
            if (lResult.IsValid)
            {
                try
                {
                    UpdateCommand upd = new UpdateCommand(PosdeviceXLineDetailsTd.TableName);
                    // Matches rows by id. Key fields fill the WHERE parameters, other table-listed
                    // fields fill the SET list, and unknown keys are dropped.
                    upd.Condition = string.Format(" WHERE {0} = <<{0} ", PosdeviceXLineDetailsTd._PDLD_ID.Name);

                    foreach (DataField dbField in pValues.Keys)
                    {
                        if (PosdeviceXLineDetailsTd.PKFields.Contains(dbField))
                        {
                            upd.Conditions.Add(dbField.Name, pValues[dbField], (ItemType)((int)dbField.DBType));
                        }
                        else if (PosdeviceXLineDetailsTd.TableFields.Contains(dbField))
                        {
                            upd.Fields.Add(dbField.Name, pValues[dbField], (ItemType)((int)dbField.DBType));
                        }
                    }

                    lResult.Trace("PosdeviceXLineDetailsDo: Executando o Update");
                    upd.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            return lResult;
        }

        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosDeviceValues)
        {
            string vCondition = string.Empty;
            SqlQuery lQuery;
            OperationResult lResult = new OperationResult(PosdeviceXLineDetailsTd.TableName, "Pos_deviceXLineDetails");

            try
            {
                // Starting from '1 = 1' lets each present filter be appended with ' AND '. If none
                // of the three keys is present, the statement deletes every row in the table.
                vCondition = @"
                          DELETE FROM 
                              POS_DEVICEXLINEDETAILS
                          WHERE
                              1 = 1
                          ";
                // Created with empty text so that parameters can be added while the text is built;
                // the final text is assigned just before execution.
                lQuery = new SqlQuery(pTransaction, string.Empty);

                // The filters are optional and combine with AND: passing the id and the device
                // code gives '... 1 = 1 AND <id> = >><id> AND <code> = >><code>'. Values are bound
                // as strings via ToString.
                if (pPosDeviceValues.ContainsKey(PosdeviceXLineDetailsTd._PDLD_ID))
                {
                    vCondition += " AND " + PosdeviceXLineDetailsTd._PDLD_ID.Name + " = >>" + PosdeviceXLineDetailsTd._PDLD_ID.Name;
                    lQuery.AddParameter(PosdeviceXLineDetailsTd._PDLD_ID.Name, pPosDeviceValues[PosdeviceXLineDetailsTd._PDLD_ID].ToString());
                }

                if (pPosDeviceValues.ContainsKey(PosdeviceXLineDetailsTd._LD_ID))
                {
                    vCondition += " AND " + PosdeviceXLineDetailsTd._LD_ID.Name + " = >>" + PosdeviceXLineDetailsTd._LD_ID.Name;
                    lQuery.AddParameter(PosdeviceXLineDetailsTd._LD_ID.Name, pPosDeviceValues[PosdeviceXLineDetailsTd._LD_ID].ToString());
                }

                if (pPosDeviceValues.ContainsKey(PosdeviceXLineDetailsTd._PD_CODE))
                {
                    vCondition += " AND " + PosdeviceXLineDetailsTd._PD_CODE.Name + " = >>" + PosdeviceXLineDetailsTd._PD_CODE.Name;
                    lQuery.AddParameter(PosdeviceXLineDetailsTd._PD_CODE.Name, pPosDeviceValues[PosdeviceXLineDetailsTd._PD_CODE].ToString());
                }

                // Must be set after all conditions are appended, because vCondition is rebuilt as
                // a new string with each append.
                lQuery.Query = vCondition;

                lResult.Trace("Pos_deviceXLineDetailsDo: Executando o Delete");
                lQuery.ExecuteNonQuery();
            }
            catch (Exception vEx)
            {
                lResult.OperationException = new SerializableException(vEx);
            }
            return lResult;
        }

        /// <summary>
        /// Works as a soft delete: it uses the same optional filters as Delete but sets the status
        /// to RegStatus.Inactive instead of removing rows.
        /// </summary>
        public static OperationResult Inactivate(Transaction pTransaction, DataFieldCollection pPosDeviceValues)
        {
            string vCondition = String.Empty;
            UpdateCommand upd;
            OperationResult lResult = new OperationResult(PosdeviceXLineDetailsTd.TableName, "POS_DEVICEXLINEDETAILS");

            try
            {
                upd = new UpdateCommand(PosdeviceXLineDetailsTd.TableName);
                // The status is the only column written; no other field from pPosDeviceValues is
                // changed.
                upd.Fields.Add(PosdeviceXLineDetailsTd._PDLD_STATUS.Name, RegStatus.Inactive);
                // As in Delete, the base condition '1 = 1' means that without any filter key,
                // every row is set inactive.
                upd.Condition = "1 = 1";

                if (pPosDeviceValues.ContainsKey(PosdeviceXLineDetailsTd._PDLD_ID))
                {
                    upd.Condition = upd.Condition + " AND " +
                                         PosdeviceXLineDetailsTd._PDLD_ID.Name + " = >>" + PosdeviceXLineDetailsTd._PDLD_ID.Name;
                    // Values are added to Conditions as given, with no type conversion, unlike
                    // Delete, which binds them as strings.
                    upd.Conditions.Add(PosdeviceXLineDetailsTd._PDLD_ID.Name, pPosDeviceValues[PosdeviceXLineDetailsTd._PDLD_ID]);
                }

                if (pPosDeviceValues.ContainsKey(PosdeviceXLineDetailsTd._LD_ID))
                {
                    upd.Condition = upd.Condition + " AND " +
                                         PosdeviceXLineDetailsTd._LD_ID.Name + " = >>" + PosdeviceXLineDetailsTd._LD_ID.Name;
                    upd.Conditions.Add(PosdeviceXLineDetailsTd._LD_ID.Name, pPosDeviceValues[PosdeviceXLineDetailsTd._LD_ID]);

                }

                if (pPosDeviceValues.ContainsKey(PosdeviceXLineDetailsTd._PD_CODE))
                {
                    upd.Condition = upd.Condition + " AND " +
                                         PosdeviceXLineDetailsTd._PD_CODE.Name + " = >>" + PosdeviceXLineDetailsTd._PD_CODE.Name;
                    upd.Conditions.Add(PosdeviceXLineDetailsTd._PD_CODE.Name, pPosDeviceValues[PosdeviceXLineDetailsTd._PD_CODE]);
                }

                lResult.Trace("PosdeviceXLineDetailsDo: Inativando");
                upd.Execute(pTransaction);
            }
            catch (Exception vEx)
            {
                lResult.OperationException = new SerializableException(vEx);
            }
            return lResult;
        }
    }
}
