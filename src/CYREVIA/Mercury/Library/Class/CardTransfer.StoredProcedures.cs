/*
 * Runs four database stored procedures for card credit transfers, one for each public method of
 * CardTransfer. Each method builds an ordered list of parameters through the query's
 * DataBase.CreateParameter and attaches them in a single AddRange call. It then executes with
 * ExecuteNonQueryProc and reads output values back by position, so the order of the Add calls
 * decides which index holds P_RESULT and P_RESULT_MSG. CallCardCreditTransferProc reads the
 * instance's OriginCard and DestinationCard and returns plain true or false. The other three
 * methods take a card argument and report through an OperationResult, whose error messages hold
 * either the procedure's message or the text of a caught exception.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class CardTransfer
    {
        private decimal gCT_ID = 0;
        private decimal _CT_IDOrig = 0;
        private decimal _TransferTotalValue = 0;

        /// <summary>
        /// Created empty with the instance, so code that adds purse cards needs no null check
        /// first.
        /// </summary>
        private List<PurseCard> _PurseCards = new List<PurseCard>();

        private Card _OriginCard = null;

        private Card _DestinationCard = null;

        /// <summary>
        /// Chama a procedure de transferência de crédito entre cartões.
        /// </summary>
        /// <param name="pTransaction">Transação de banco de dados.</param>
        /// <returns>True caso sucesso ou false caso falha.</returns>
        public bool CallCardCreditTransferProc(CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            // Starts true and is cleared only by a non-zero P_RESULT or by an exception, so a run
            // that ends with P_RESULT 0 is the only path to true.
            bool vValid = true;

            System.Data.IDataParameter oSqlParam;

            // Parameters are collected here and attached in one AddRange just before execution, so
            // their positions in the query follow this list's order.
            System.Collections.Generic.List<System.Data.IDataParameter> ParamList = new System.Collections.Generic.List<System.Data.IDataParameter>();

            CYREVIA.Framework.DataBase.SqlQuery oSqlQry = null;

            string sQuery = string.Empty;

            try
            {
                // Oracle gets the bare procedure name and any other provider gets the MERCURY
                // schema-qualified name. The same Oracle-or-not test repeats for every parameter
                // below because the provider-specific type has to be set on the concrete parameter
                // class.
                if (pTransaction.DataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                    oSqlQry = new CYREVIA.Framework.DataBase.SqlQuery(pTransaction, "WADM_ORDEREXPIREDTRANSFER");
                else
                    oSqlQry = new CYREVIA.Framework.DataBase.SqlQuery(pTransaction, "MERCURY.WADM_ORDEREXPIREDTRANSFER");

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                // CreateParameter must return an OracleParameter for Oracle and a SqlParameter
                // otherwise; if it returns some other type, the cast throws, the catch turns that
                // into false, and the procedure is never run.
                if (pTransaction.DataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                    ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.UInt32;
                else
                    ((System.Data.SqlClient.SqlParameter)oSqlParam).SqlDbType = System.Data.SqlDbType.Int;

                // Added first, so it sits at index 0 of the query's parameter collection.
                oSqlParam.ParameterName = "P_PROC_VERSION";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = "10001";
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                if (pTransaction.DataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                    ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.UInt32;
                else
                    ((System.Data.SqlClient.SqlParameter)oSqlParam).SqlDbType = System.Data.SqlDbType.Int;

                // Added second, so P_RESULT is Parameters[1] after execution; moving any Add call
                // above it would shift that index and make the success check read a different
                // parameter.
                oSqlParam.ParameterName = "P_RESULT";
                oSqlParam.Direction = System.Data.ParameterDirection.Output;
                oSqlParam.Value = 0;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                if (pTransaction.DataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                {
                    ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((System.Data.OracleClient.OracleParameter)oSqlParam).Size = 200;
                }
                else
                {
                    ((System.Data.SqlClient.SqlParameter)oSqlParam).SqlDbType = System.Data.SqlDbType.VarChar;
                    ((System.Data.SqlClient.SqlParameter)oSqlParam).Size = 200;
                }

                // Output buffer of 200 characters for the procedure's message; this method never
                // reads it back, and only the numeric result decides the outcome.
                oSqlParam.ParameterName = "P_RESULT_MSG";
                oSqlParam.Direction = System.Data.ParameterDirection.Output;
                oSqlParam.Value = string.Empty;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                if (pTransaction.DataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                    ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.UInt32;
                else
                    ((System.Data.SqlClient.SqlParameter)oSqlParam).SqlDbType = System.Data.SqlDbType.Int;

                // The origin card is given to the procedure as three values: Issuer.ISS_ID,
                // Design.CD_ID and CRD_SNR. A null anywhere along OriginCard.Issuer or
                // OriginCard.Design throws here and ends in the catch as false.
                oSqlParam.ParameterName = "P_ISS_ID_ORIG";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = OriginCard.Issuer.ISS_ID;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                 if (pTransaction.DataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                    ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.UInt32;
                else
                    ((System.Data.SqlClient.SqlParameter)oSqlParam).SqlDbType = System.Data.SqlDbType.Int;

                oSqlParam.ParameterName = "P_CD_ID_ORIG";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = OriginCard.Design.CD_ID;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                if (pTransaction.DataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                    ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.UInt32;
                else
                    ((System.Data.SqlClient.SqlParameter)oSqlParam).SqlDbType = System.Data.SqlDbType.Int;

                oSqlParam.ParameterName = "P_CRD_SNR_ORIG";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = OriginCard.CRD_SNR;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                if (pTransaction.DataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                    ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.UInt32;
                else
                    ((System.Data.SqlClient.SqlParameter)oSqlParam).SqlDbType = System.Data.SqlDbType.Int;

                // The destination card triple follows in the same issuer, design and serial order
                // as the origin triple, filling indexes 6 to 8.
                oSqlParam.ParameterName = "P_ISS_ID_DEST";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = DestinationCard.Issuer.ISS_ID;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                if (pTransaction.DataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                    ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.UInt32;
                else
                    ((System.Data.SqlClient.SqlParameter)oSqlParam).SqlDbType = System.Data.SqlDbType.Int;

                oSqlParam.ParameterName = "P_CD_ID_DEST";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = DestinationCard.Design.CD_ID;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                if (pTransaction.DataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                    ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.UInt32;
                else
                    ((System.Data.SqlClient.SqlParameter)oSqlParam).SqlDbType = System.Data.SqlDbType.Int;

                oSqlParam.ParameterName = "P_CRD_SNR_DEST";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = DestinationCard.CRD_SNR;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Adiciona parametros coletados à procedure
                oSqlQry.Parameters.AddRange(ParamList);
                /// Executa a procedure
                oSqlQry.ExecuteNonQueryProc();
                /// Verifica se a operação deu erro
                if (oSqlQry.Parameters[1].Value.ToString() != "0") vValid = false;
            }
            catch (Exception)
            {
                // Every exception is swallowed here, whether it comes from a null card member, a
                // failed cast or the procedure call itself, so callers get false and no message.
                vValid = false;
            }

            // The success test above is textual: P_RESULT must read back as "0". For example, a
            // result of 7 becomes "7" and gives false; a DBNull result becomes an empty string and
            // also gives false.
            return vValid;
        }

        /// <summary>
        /// Método que faz transferência de crédito invocando a procedure.
        /// </summary>
        /// <param name="pTransaction">Objeto de transação de banco de dados.</param>
        /// <param name="pOriginCard">Cartão de origem.</param>
        /// <returns>Objeto que carrega se ocorreu ou não erro.</returns>
        public OperationResult CallCreditTransferByProc(CYREVIA.Framework.DataBase.Transaction pTransaction, Card pOriginCard)
        {
            // Returned on every path; this method adds an error only when P_RESULT is positive or
            // an exception is caught.
            OperationResult oResult = new OperationResult();

            System.Data.IDataParameter oSqlParam;
            CYREVIA.Framework.DataBase.SqlQuery oSqlQry = null;
            System.Collections.Generic.List<System.Data.IDataParameter> ParamList = new System.Collections.Generic.List<System.Data.IDataParameter>();

            try
            {
                // Here the name is never schema-qualified and every parameter is cast straight to
                // OracleParameter, so the transaction's database must produce Oracle parameters.
                // With another provider the first cast throws, and its message becomes the
                // result's error.
                oSqlQry = new CYREVIA.Framework.DataBase.SqlQuery(pTransaction, "CRD_CREDITTRANSFER");

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.UInt32;
                oSqlParam.ParameterName = "P_PROC_VERSION";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = 13001;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.Int32;
                // Index 1 after AddRange; read below as the error code.
                oSqlParam.ParameterName = "P_RESULT";
                oSqlParam.Direction = System.Data.ParameterDirection.Output;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((System.Data.OracleClient.OracleParameter)oSqlParam).Size = 2000;
                // Index 2, with room for 2000 characters; its text is copied into the result's
                // errors when the code is positive.
                oSqlParam.ParameterName = "P_RESULT_MSG";
                oSqlParam.Direction = System.Data.ParameterDirection.Output;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.Number;
                oSqlParam.ParameterName = "P_ISS_ID";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                // Only the issuer, design and serial of the pOriginCard argument are sent; the
                // instance's own OriginCard is not consulted.
                oSqlParam.Value = pOriginCard.Issuer.ISS_ID;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.Number;
                oSqlParam.ParameterName = "P_CD_ID";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = pOriginCard.Design.CD_ID;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.Number;
                oSqlParam.ParameterName = "P_CRD_SNR";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = pOriginCard.CRD_SNR;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Adiciona os parametros na coleção
                oSqlQry.Parameters.AddRange(ParamList);
                /// Executa a procedure
                oSqlQry.ExecuteNonQueryProc();

                // A positive P_RESULT counts as failure. For example, 4 sets ReturnObject to 4 and
                // adds P_RESULT_MSG as an error, while 0 or a negative code leaves the result with
                // no error. A DBNull code makes Convert.ToDecimal throw, and the catch reports
                // that as an error.
                if (Convert.ToDecimal(oSqlQry.Parameters[1].Value) > 0)
                {
                    oResult.ReturnObject = oSqlQry.Parameters[1].Value;
                    oResult.AddErrorMessage(oSqlQry.Parameters[2].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                // The exception text becomes the only error, and ReturnObject stays unset on this
                // path.
                oResult.AddErrorMessage(ex.Message);
            }

            return oResult;
        }

        /// <summary>
        /// Método que utiliza uma procedure para habilitar a opção de transferência de crédito entre cartões.
        /// </summary>
        /// <param name="pCard">Cartão a ser habilitado.</param>
        /// <returns>Objeto que informa se ocorreu erro ou não na execução.</returns>
        public OperationResult EnableCreditTransferLink(Card pCard)
        {
            OperationResult oResult = new OperationResult();

            System.Data.IDataParameter oSqlParam;
            CYREVIA.Framework.DataBase.SqlQuery oSqlQry = null;
            System.Collections.Generic.List<System.Data.IDataParameter> ParamList = new System.Collections.Generic.List<System.Data.IDataParameter>();

            try
            {
                // No transaction is passed in: the query runs on a database object made by
                // DataBase.Instance.CreateDatabase(), so this call is not tied to any transaction
                // the caller holds.
                oSqlQry = new CYREVIA.Framework.DataBase.SqlQuery(DataBase.Instance.CreateDatabase(), "WADM_CRDENABLETRANSFERLINK");

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.UInt32;
                oSqlParam.ParameterName = "P_PROC_VERSION";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = 13001;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.Int32;
                oSqlParam.ParameterName = "P_RESULT";
                oSqlParam.Direction = System.Data.ParameterDirection.Output;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((System.Data.OracleClient.OracleParameter)oSqlParam).Size = 2000;
                oSqlParam.ParameterName = "P_RESULT_MSG";
                oSqlParam.Direction = System.Data.ParameterDirection.Output;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.Number;
                oSqlParam.ParameterName = "P_ISS_ID";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = pCard.Issuer.ISS_ID;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.Number;
                oSqlParam.ParameterName = "P_CD_ID";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = pCard.Design.CD_ID;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.Number;
                oSqlParam.ParameterName = "P_CRD_SNR";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = pCard.CRD_SNR;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.Int32;
                // Seventh parameter added, so it is Parameters[6] after execution; it carries the
                // procedure's link flag back to the caller.
                oSqlParam.ParameterName = "P_LINKENABLED";
                oSqlParam.Direction = System.Data.ParameterDirection.Output;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Adiciona os parametros na coleção
                oSqlQry.Parameters.AddRange(ParamList);
                /// Executa a procedure
                oSqlQry.ExecuteNonQueryProc();

                // ReturnObject is set from P_LINKENABLED before the error check, so it is filled
                // even when the procedure reports an error. For example, P_RESULT 2 with
                // P_LINKENABLED 0 gives ReturnObject 0 plus the P_RESULT_MSG error.
                oResult.ReturnObject = oSqlQry.Parameters[6].Value;

                if (Convert.ToDecimal(oSqlQry.Parameters[1].Value) > 0)
                    oResult.AddErrorMessage(oSqlQry.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                oResult.AddErrorMessage(ex.Message);
            }

            return oResult;
        }

        /// <summary>
        /// Confirma migração para cartão de transferência.
        /// </summary>
        /// <param name="pTransaction">Transação de banco de dados.</param>
        /// <param name="pOriginCard">Objeto de cartão de origem.</param>
        /// <returns>Objeto de operação.</returns>
        public OperationResult ConfirmMigToTransf(CYREVIA.Framework.DataBase.Transaction pTransaction, Card pOriginCard)
        {
            OperationResult oResult = new OperationResult();

            System.Data.IDataParameter oSqlParam;
            CYREVIA.Framework.DataBase.SqlQuery oSqlQry = null;
            System.Collections.Generic.List<System.Data.IDataParameter> ParamList = new System.Collections.Generic.List<System.Data.IDataParameter>();

            try
            {
                // The card is identified by CRD_INTSNR alone, while the other procedures here send
                // issuer, design and serial.
                oSqlQry = new CYREVIA.Framework.DataBase.SqlQuery(pTransaction, "MIG_CONFIRMCARDMIGTOTRANSF");

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.UInt32;
                oSqlParam.ParameterName = "P_PROC_VERSION";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = 13001;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.Int32;
                oSqlParam.ParameterName = "P_RESULT";
                oSqlParam.Direction = System.Data.ParameterDirection.Output;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((System.Data.OracleClient.OracleParameter)oSqlParam).Size = 2000;
                oSqlParam.ParameterName = "P_RESULT_MSG";
                oSqlParam.Direction = System.Data.ParameterDirection.Output;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Cria parametro da procedure
                oSqlParam = oSqlQry.DataBase.CreateParameter();

                ((System.Data.OracleClient.OracleParameter)oSqlParam).OracleType = System.Data.OracleClient.OracleType.Number;
                oSqlParam.ParameterName = "P_CRD_INTSNR";
                oSqlParam.Direction = System.Data.ParameterDirection.Input;
                oSqlParam.Value = pOriginCard.CRD_INTSNR;
                /// Adiciona parametro à coleção
                ParamList.Add(oSqlParam);

                /// Adiciona os parametros na coleção
                oSqlQry.Parameters.AddRange(ParamList);
                /// Executa a procedure
                oSqlQry.ExecuteNonQueryProc();

                // Same outcome rule as CallCreditTransferByProc: a positive P_RESULT puts the code
                // in ReturnObject and the P_RESULT_MSG text among the errors.
                if (Convert.ToDecimal(oSqlQry.Parameters[1].Value) > 0)
                {
                    oResult.ReturnObject = oSqlQry.Parameters[1].Value;
                    oResult.AddErrorMessage(oSqlQry.Parameters[2].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported as the exception message rather than thrown, including a
                // null pOriginCard or a parameter that is not an OracleParameter.
                oResult.AddErrorMessage(ex.Message);
            }

            return oResult;
        }        
    }
}
