/*
 * Provides static data access for the POS_DEVICEXLINEDETAILSSECTIONS table, with every write
 * running inside a Transaction supplied by the caller. Insert takes the next sequence value,
 * writes it into pValues as the id and inserts the table fields.
 * InsertPosDevicexLineDetailsSections creates the row through the INS_PDXLINEDETAILSSECTIONS
 * stored procedure instead and reads the new id from an output parameter. Update matches on the
 * primary key, while Delete and Inactivate build AND filters from whichever of PDLD_ID and
 * PDLDS_ID the caller supplies. The methods that return OperationResult catch exceptions and store
 * them in OperationException; the procedure-based insert lets its exceptions reach the caller.
 */
using System;
using System.Linq;
using CYREVIA.Framework.DataBase;
using System.Data;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Data.Common;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class PosDevicexLineDetailsSectionsDo
    {
        /// <summary>
        /// Validate field Conversion for Insert
        /// </summary>
        /// <param name="pValues">DataFieldCollection struct</param>
        /// <param name="pResult">OperationResult struct</param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Any conversion problems are recorded in pResult, and Insert reads lResult.IsValid
            // right after this call to decide whether to touch the database.
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        /// <summary>
        /// Validate required fields for Update
        /// </summary>
        /// <param name="pValues">DataFieldCollection struct</param>
        /// <param name="pResult">OperationResult struct</param>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            // Each of the four required fields is checked in turn against the same pResult, so
            // findings for all four collect in one result rather than stopping at the first.
            GenericDataObject.ValidateRequired(PosDevicexLineDetailsSectionsTd._PDLDS_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(PosDevicexLineDetailsSectionsTd._PDLDS_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(PosDevicexLineDetailsSectionsTd._PDLDS_REGUSER, pValues, pResult);
            GenericDataObject.ValidateRequired(PosDevicexLineDetailsSectionsTd._PDLDS_STATUS, pValues, pResult);
        }

        /// <summary>
        /// Insert Opertation In Pos Device X Line Details Sections
        /// </summary>
        /// <param name="pValues">DataFieldCollection struct</param>
        /// <param name="pInfo">ConnectionInfo struct</param>
        /// <returns>Retorna o result com ID deste Registro</returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo, Transaction lTransaction)
        {
            // Inicializando o InsertCommand
            InsertCommand lCommand;

            // Monta o resultado com a Classe e Método atuais
            OperationResult lResult = new OperationResult(PosDevicexLineDetailsSectionsTd.TableName, "PosdeviceXLineDetailsSections");

            // Validando o preenchimento dos Requireds
            ValidateInsert(pValues, lResult);
                
            // Se naõ existir nenhum erro graças ao  validador
            if (lResult.IsValid)
            {
                // Any failure from here on, whether from the sequence fetch or the insert, is
                // caught below and stored in OperationException; in that case ReturnObject is not
                // set to the new id.
                try
                {
                    lCommand = new InsertCommand(PosDevicexLineDetailsSectionsTd.TableName);

                    lResult.Trace("PosdeviceXLineDetailsSectionsDo: Pegando Sequence");
                    // The id is drawn through pInfo using the table's SequenceName, not through
                    // lTransaction, and before any field is added, so it can be both written to
                    // the row and returned.
                    decimal lPdlds_Id = DataBaseSequence.GetNext(pInfo, PosDevicexLineDetailsSectionsTd.SequenceName);

                    lResult.Trace("PosdeviceXLineDetailsSectionsDo: Adicionando campos ao objeto de insert");
                    // The new id is added to the caller's own collection, so after the call
                    // pValues still holds the _PDLDS_ID entry the method put there.
                    pValues.Add(PosDevicexLineDetailsSectionsTd._PDLDS_ID, lPdlds_Id);
                    foreach (DataField lField in pValues.Keys)
                    {
                        // Only keys listed in TableFields reach the INSERT, each typed by casting
                        // its DBType to ItemType; any other key in pValues is skipped without
                        // error.
                        if (PosDevicexLineDetailsSectionsTd.TableFields.Contains(lField))
                            lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                    }

                    lResult.Trace("PosdeviceXLineDetailsSectionsDo: Executando o Insert");
                    lCommand.Execute(lTransaction);

                    // This line is reached only after Execute succeeds, so a result that carries
                    // the id always stands for a row written in the transaction.
                    lResult.ReturnObject = lPdlds_Id;
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // Retorna o resultado da Operação
            return lResult;
        }

        /// <summary>
        /// Creates the row through the INS_PDXLINEDETAILSSECTIONS procedure and returns the id it
        /// assigns; unlike Insert, it does not wrap failures in an OperationResult.
        /// </summary>
        public static decimal InsertPosDevicexLineDetailsSections(DataFieldCollection pValues, Transaction pTransaction)
        {
            #region " Declaracao e inicializacao de variaveis"
            // These two locals only seed the initial values of the P_RESULT and P_RESULT_MSG
            // output parameters and are not read again after the call.
            int lnResult = 0;                                                                                       // Ret. Result
            string lnReturnMessage = String.Empty;                                                                  // Ret. Message
            SqlQuery loSqlQuery = new SqlQuery(pTransaction, "INS_PDXLINEDETAILSSECTIONS");                         // Montado Query
            #endregion

            #region " Informando as variaveis de incluso"
            // Process Version
            IDataParameter loPProcVersion = loSqlQuery.DataBase.CreateParameter();
            (loPProcVersion.DbType) = DbType.Decimal;
            ((loPProcVersion).ParameterName) = "P_PROC_VERSION";
            (loPProcVersion.Direction) = ParameterDirection.Input;
            (loPProcVersion.Value) = "10001";

            // Result
            IDataParameter loPResult = loSqlQuery.DataBase.CreateParameter();
            // P_RESULT's provider type is set by casting to the Oracle or SQL Server parameter
            // class, so this relies on CreateParameter returning the class that matches the
            // transaction's DataBaseType.
            if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle) ((OracleParameter)(loPResult)).OracleType = OracleType.UInt32;
            else ((SqlParameter)(loPResult)).SqlDbType = SqlDbType.Int;
            ((loPResult).ParameterName) = "P_RESULT";
            ((loPResult).Direction) = ParameterDirection.Output;
            ((loPResult).Value) = lnResult;

            // Return Message
            IDataParameter loPReturnMessage = loSqlQuery.DataBase.CreateParameter();
            // The message output parameter gets an explicit Size of 200 for both providers,
            // because a variable-length output parameter needs a size for the returned text to
            // have room.
            if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
            {
                ((OracleParameter)(loPReturnMessage)).OracleType = OracleType.VarChar;
                ((OracleParameter)(loPReturnMessage)).Size = 200;
            }
            else
            {
                ((SqlParameter)(loPReturnMessage)).SqlDbType = SqlDbType.VarChar;
                ((SqlParameter)(loPReturnMessage)).Size = 200;
            }
            ((loPReturnMessage).ParameterName) = "P_RESULT_MSG";
            ((loPReturnMessage).Direction) = ParameterDirection.Output;
            ((loPReturnMessage).Value) = lnReturnMessage;

            // Id
            IDataParameter loPPDLDS_ID = loSqlQuery.DataBase.CreateParameter();
            // P_PDLDS_ID is an output parameter seeded with 0; the procedure fills it with the new
            // id, which is read after execution.
            loPPDLDS_ID.DbType = DbType.Decimal;
            loPPDLDS_ID.ParameterName = "P_PDLDS_ID";
            loPPDLDS_ID.Direction = ParameterDirection.Output;
            loPPDLDS_ID.Value = 0;

            // Input
            IDataParameter loPPDLD_ID = loSqlQuery.DataBase.CreateParameter();
            loPPDLD_ID.DbType = DbType.Decimal;
            loPPDLD_ID.ParameterName = "P_PDLD_ID";
            loPPDLD_ID.Direction = ParameterDirection.Input;
            // Each numeric input is converted with DBToDecimal from the caller's collection, so
            // pValues must carry PDLD_ID, LDR_ID and PDLDS_SECTIONNBR.
            loPPDLD_ID.Value = (pValues[PosDevicexLineDetailsSectionsTd._PDLD_ID]).DBToDecimal();

            IDataParameter loPLDR_ID = loSqlQuery.DataBase.CreateParameter();
            loPLDR_ID.DbType = DbType.Decimal;
            loPLDR_ID.ParameterName = "P_LDR_ID";
            loPLDR_ID.Direction = ParameterDirection.Input;
            loPLDR_ID.Value = (pValues[PosDevicexLineDetailsSectionsTd._LDR_ID]).DBToDecimal();

            IDataParameter loPPDLDS_SECTIONNBR = loSqlQuery.DataBase.CreateParameter();
            loPPDLDS_SECTIONNBR.DbType = DbType.Decimal;
            loPPDLDS_SECTIONNBR.ParameterName = "P_PDLDS_SECTIONNBR";
            loPPDLDS_SECTIONNBR.Direction = ParameterDirection.Input;
            loPPDLDS_SECTIONNBR.Value = (pValues[PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR]).DBToDecimal();

            IDataParameter loPPDLDS_REGUSER = loSqlQuery.DataBase.CreateParameter();
            loPPDLDS_REGUSER.DbType = DbType.String;
            loPPDLDS_REGUSER.ParameterName = "P_PDLDS_REGUSER";
            loPPDLDS_REGUSER.Direction = ParameterDirection.Input;
            // REGUSER and STATUS are passed as strings through ToString, so a null entry for
            // either throws NullReferenceException before the procedure runs.
            loPPDLDS_REGUSER.Value = pValues[PosDevicexLineDetailsSectionsTd._PDLDS_REGUSER].ToString();

            IDataParameter loPPDLDS_STATUS = loSqlQuery.DataBase.CreateParameter();
            loPPDLDS_STATUS.DbType = DbType.String;
            loPPDLDS_STATUS.ParameterName = "P_PDLDS_STATUS";
            loPPDLDS_STATUS.Direction = ParameterDirection.Input;
            loPPDLDS_STATUS.Value = pValues[PosDevicexLineDetailsSectionsTd._PDLDS_STATUS].ToString();

            // All nine parameters are attached to the query here in this order; the three numeric
            // inputs are added as PDLD_ID, then SECTIONNBR, then LDR_ID.
            loSqlQuery.Parameters.Add(loPProcVersion);
            loSqlQuery.Parameters.Add(loPResult);
            loSqlQuery.Parameters.Add(loPReturnMessage);
            loSqlQuery.Parameters.Add(loPPDLDS_ID);
            loSqlQuery.Parameters.Add(loPPDLD_ID);
            loSqlQuery.Parameters.Add(loPPDLDS_SECTIONNBR);
            loSqlQuery.Parameters.Add(loPLDR_ID);
            loSqlQuery.Parameters.Add(loPPDLDS_REGUSER);
            loSqlQuery.Parameters.Add(loPPDLDS_STATUS);
            #endregion

            #region " Chamando a procedure para insert."
            // Output parameter values, including the new id, can only be read after this call
            // returns.
            loSqlQuery.ExecuteNonQueryProc();
            #endregion

            #region " Validando falha do insert."
            // A negative id is treated as failure and raises an Exception with no message, and
            // P_RESULT and P_RESULT_MSG are not read; for example, -1 throws while 0 is returned
            // as is, and a DBNull value makes Convert.ToDecimal throw InvalidCastException.
            if (Convert.ToDecimal(loPPDLDS_ID.Value) < 0)
            {
                throw new Exception();
            }
            #endregion

            #region " Retornando resultado de sucesso do insert."
            // On success the output id comes back as a decimal through DBToDecimal.
            return loPPDLDS_ID.Value.DBToDecimal();
            #endregion
        }

        /// <summary>
        /// Update Operation In Pos Device X Line
        /// </summary>
        /// <param name="pValues">DataFieldCollection struct</param>
        /// <param name="pInfo">ConnectionInfo struct</param>
        /// <returns>Retorna o result Operação</returns>
        public static OperationResult Update(DataFieldCollection pValues, ConnectionInfo pInfo, Transaction pTransaction)
        {
            // Inicializando o UpdateCommand
            UpdateCommand lCommand;

            // Monta o resultado com a Classe e Método atuais
            OperationResult lResult = new OperationResult(PosdeviceXLineDetailsTd.TableName, "PosdeviceXLineDetailsSections");

            // Se naõ existir nenhum erro graças ao  validador
            if (lResult.IsValid)
            {
                // Exceptions from building or running the update are stored in lResult rather than
                // thrown, so callers must check OperationException.
                try
                {
                    lCommand = new UpdateCommand(PosDevicexLineDetailsSectionsTd.TableName);

                    // Montando o Where
                    lCommand.Condition = " WHERE " + PosDevicexLineDetailsSectionsTd._PDLDS_ID.Name + " = <<" + PosDevicexLineDetailsSectionsTd._PDLDS_ID.Name + " ";

                    // Primary-key entries become the condition values bound to the <<PDLDS_ID
                    // placeholder, other table fields become SET values, and any other key is
                    // ignored; for example, {PDLDS_ID=5, PDLDS_STATUS="A"} updates the status to A
                    // on row 5.
                    foreach (DataField lField in pValues.Keys)
                    {
                        if (PosDevicexLineDetailsSectionsTd.PKFields.Contains(lField))
                        {
                            lCommand.Conditions.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }
                        else if (PosDevicexLineDetailsSectionsTd.TableFields.Contains(lField))
                        {
                            lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }
                    }

                    lResult.Trace("PosdeviceXLineDetailsSectionsDo: Executando o Update");
                    // The update runs in the caller's transaction, so committing or rolling it
                    // back is the caller's job.
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // Retorna o resultado da Operação
            return lResult;
        }


        /// <summary>
        /// Método de exclusão de registros de Pos_DeviceXLineDetailsSections
        /// </summary>
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosDeviceValues)
        {
            // Variável para criação de querys
            string lSql = string.Empty;

            // Monta o resultado com a Classe e Método atuais
            OperationResult lResult = new OperationResult(PosDevicexLineDetailsSectionsTd.TableName, "Pos_devicexlineDetailsSections");

            // The statement starts with WHERE 1 = 1 so that each optional filter can simply be
            // appended with AND.
            try
            {
                // Monta a where da query
                lSql = @"DELETE FROM 
                              POS_DEVICEXLINEDETAILSSECTIONS
                          WHERE
                              1 = 1";

                // The query is created with empty text, parameters are attached while the filters
                // are built, and the finished SQL is assigned only afterwards.
                SqlQuery loSqlQuery = new SqlQuery(pTransaction, string.Empty);

                // If neither PDLD_ID nor PDLDS_ID is in the collection, the statement keeps only 1
                // = 1 and matches every row in the table; if both are present, both conditions
                // must hold.
                if (pPosDeviceValues.ContainsKey(PosDevicexLineDetailsSectionsTd._PDLD_ID))
                {
                    // The >> placeholder names the parameter added just below under the same field
                    // name, and its value is passed as the string form of the caller's value.
                    lSql += " AND " + PosDevicexLineDetailsSectionsTd._PDLD_ID.Name + " = >>" + PosDevicexLineDetailsSectionsTd._PDLD_ID.Name;
                    loSqlQuery.AddParameter(PosDevicexLineDetailsSectionsTd._PDLD_ID.Name,
                        pPosDeviceValues[PosDevicexLineDetailsSectionsTd._PDLD_ID].ToString());
                }
                if (pPosDeviceValues.ContainsKey(PosDevicexLineDetailsSectionsTd._PDLDS_ID))
                {
                    lSql += " AND " + PosDevicexLineDetailsSectionsTd._PDLDS_ID.Name + " = >>" + PosDevicexLineDetailsSectionsTd._PDLDS_ID.Name;
                    loSqlQuery.AddParameter(PosDevicexLineDetailsSectionsTd._PDLDS_ID.Name,
                        pPosDeviceValues[PosDevicexLineDetailsSectionsTd._PDLDS_ID].ToString());
                }

                // The SQL text is set only now, after all optional AND clauses have been added.
                loSqlQuery.Query = lSql;
                // Executa o Delete
                lResult.Trace("Pos_devicexlineDetailsSectionsDo: Executando o Delete");
                loSqlQuery.ExecuteNonQuery();
            }
            catch (Exception lEx)
            {
                lResult.OperationException = new SerializableException(lEx);
            }

            // Retorna o resultado da Query
            return lResult;
        }

        /// <summary>
        /// Método de inativação do registro com status (I)
        /// </summary>
        /// <param name="pTransaction">Instância de transaction</param>
        /// <param name="pPosDeviceValues">Tabela contendo os dados</param>
        /// <returns>Resultado da query</returns>
        public static OperationResult Inactivate(Transaction pTransaction, DataFieldCollection pPosDeviceValues)
        {
            // Monta o resultado com a Classe e Método atuais
            OperationResult lResult = new OperationResult(PosDevicexLineDetailsSectionsTd.TableName, "POS_DEVICEXLINEDETAILSSECTIONS");

            // Inactivate changes only the status column to RegStatus.Inactive and deletes nothing;
            // any exception is stored in lResult.
            try
            {
                // Cria a instância de update para efetuar a query
                UpdateCommand lUpdate = new UpdateCommand(PosDevicexLineDetailsSectionsTd.TableName);

                // Informa o campo que será atualizado e seu respectivo valor. Nesse caso, como trata-se da inativação, o status será I (RegStatus.Inactive)
                lUpdate.Fields.Add(PosDevicexLineDetailsSectionsTd._PDLDS_STATUS.Name, RegStatus.Inactive);
                // Condição que vai determinar a forma de atualização. Nesse caso está setando o status para I em todos os registro referentes aos filtros
                lUpdate.Condition = "1 = 1";

                // As in Delete, each supplied key adds one AND clause, and with no key at all
                // every row gets the inactive status; here the raw value is bound instead of its
                // string form.
                if (pPosDeviceValues.ContainsKey(PosDevicexLineDetailsSectionsTd._PDLD_ID))
                {
                    lUpdate.Condition += " AND "
                        + PosDevicexLineDetailsSectionsTd._PDLD_ID.Name
                        + " = >>" + PosDevicexLineDetailsSectionsTd._PDLD_ID.Name;
                    lUpdate.Conditions.Add(PosDevicexLineDetailsSectionsTd._PDLD_ID.Name, pPosDeviceValues[PosDevicexLineDetailsSectionsTd._PDLD_ID]);
                }
                // When both keys are given, only rows matching both PDLD_ID and PDLDS_ID are
                // inactivated.
                if (pPosDeviceValues.ContainsKey(PosDevicexLineDetailsSectionsTd._PDLDS_ID))
                {
                    lUpdate.Condition += " AND "
                        + PosDevicexLineDetailsSectionsTd._PDLDS_ID.Name +
                        " = >>" + PosDevicexLineDetailsSectionsTd._PDLDS_ID.Name;
                    lUpdate.Conditions.Add(PosDevicexLineDetailsSectionsTd._PDLDS_ID.Name, pPosDeviceValues[PosDevicexLineDetailsSectionsTd._PDLDS_ID]);
                }



                // Executa a query
                lResult.Trace("PosDevicexLineDetailsSectionsDo: Inativando");
                // The update runs inside the caller's transaction together with whatever else that
                // transaction holds.
                lUpdate.Execute(pTransaction);
            }
            catch (Exception lEx)
            {
                lResult.OperationException = new SerializableException(lEx);
            }

            // The result carries OperationException only when the update threw.
            return lResult;
        }


    }
}
