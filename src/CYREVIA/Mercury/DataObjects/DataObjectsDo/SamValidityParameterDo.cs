/*
 * Writes and reads SAM validity parameter records through two Oracle stored procedures. Save
 * builds an ordered parameter list from a DataFieldCollection, runs the add procedure inside the
 * caller's Transaction and returns the id the procedure hands back. List opens its own database
 * from a ConnectionInfo and fetches rows as a DataTable, either whole or paged. Both methods start
 * with the same three parameters (version, status code, status message) and read the outputs back
 * by position, so the order in which parameters are added is part of the contract. Failures the
 * procedure reports become error messages on the OperationResult; thrown exceptions are wrapped in
 * a SerializableException and are not rethrown.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public class SamValidityParameterDo
    {

        #region Save

        /// <summary>
        /// Runs inside the caller's transaction, so commit or rollback is left to the caller. The
        /// result is labelled with the table name and this class name.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult vResult = new OperationResult(SamValidityParameterTd.TableName, "SamValidityParameterDo");
            string vBdProc = "WADM_ADD_SAMVALIDITYPARAMETER";
            IDataParameter vParameter;
            List<IDataParameter> vParameters = new List<IDataParameter>();

            try
            {
                SqlQuery vSqlQuery = new SqlQuery(pTransaction, vBdProc);

		// The first three parameters form a fixed header at positions 0, 1 and 2, and the code
		// reads them back by index after execution. Adding anything before P_SVP_ID would shift
		// those indexes and break the result handling.
		vParameter = vSqlQuery.DataBase.CreateParameter();
			((OracleParameter)vParameter).OracleType = OracleType.Number;
			vParameter.ParameterName = "P_PROC_VERSION";
			vParameter.Direction = ParameterDirection.Input;
			vParameter.Value = 15001;
			vParameters.Add(vParameter);
	
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // The procedure writes its status code here. The check after execution treats any
                // value whose string form is not "0" as a failure.
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);
                
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameter).Size = 1000;
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);


	
		vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_SVP_ID";
                // InputOutput: the id is sent when the key is present, and DBNull is sent when it
                // is absent. After execution the value at position 3 becomes the ReturnObject.
                vParameter.Direction = ParameterDirection.InputOutput;
		if (pValues.ContainsKey(SamValidityParameterTd._SVP_ID))
                	vParameter.Value = pValues[SamValidityParameterTd._SVP_ID].DBToDecimal();
		else
                	vParameter.Value = System.DBNull.Value;

		vParameters.Add(vParameter);
	
	
		vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.DateTime;
                vParameter.ParameterName = "P_SVP_STARTDATE";
                vParameter.Direction = ParameterDirection.Input;
                // The next six fields are read without a ContainsKey check, unlike P_SVP_ID and
                // P_FL_UPDONLYSTATUS. pValues must therefore hold start date, validity days,
                // warning days, status, registration date and registration user.
                vParameter.Value = pValues[SamValidityParameterTd._SVP_STARTDATE].DBToDateTime();
		vParameters.Add(vParameter);
	
		vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_SVP_QTYDAYSVALIDITY";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = pValues[SamValidityParameterTd._SVP_QTYDAYSVALIDITY].DBToDecimal();
		vParameters.Add(vParameter);
	
		vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_SVP_QTYDAYSWARNING";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = pValues[SamValidityParameterTd._SVP_QTYDAYSWARNING].DBToDecimal();
		vParameters.Add(vParameter);
	
		vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                vParameter.ParameterName = "P_SVP_STATUS";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = pValues[SamValidityParameterTd._SVP_STATUS].ToString();
		vParameters.Add(vParameter);
	
		vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.DateTime;
                vParameter.ParameterName = "P_SVP_REGDATE";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = pValues[SamValidityParameterTd._SVP_REGDATE].DBToDateTime();
		vParameters.Add(vParameter);
	
		vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                vParameter.ParameterName = "P_SVP_REGUSER";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = pValues[SamValidityParameterTd._SVP_REGUSER].ToString();
		vParameters.Add(vParameter);
	
		vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                vParameter.Direction = ParameterDirection.Input;
		// When the flag is missing it defaults to the number 0, not DBNull, so the procedure
		// always receives a numeric value here.
		if (pValues.ContainsKey(SamValidityParameterTd._FL_UPDONLYSTATUS))
                	vParameter.Value = pValues[SamValidityParameterTd._FL_UPDONLYSTATUS].DBToDecimal();
		else
                	vParameter.Value = 0;

		vParameters.Add(vParameter);
	

                // AddRange keeps list order, which fixes the positions read below: 1 = P_RESULT, 2
                // = P_RESULT_MSG, 3 = P_SVP_ID.
                vSqlQuery.Parameters.AddRange(vParameters);
                vSqlQuery.ExecuteNonQueryProc();
                // Example: if P_RESULT comes back 0, ReturnObject gets the P_SVP_ID value. If
                // P_RESULT comes back 5, ReturnObject is never assigned and the P_RESULT_MSG text
                // is recorded as an error.
                if (vSqlQuery.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vSqlQuery.Parameters[2].Value.ToString());
		else 
                vResult.ReturnObject = vSqlQuery.Parameters[3].Value;
            }
            catch (Exception pException)
            {
                // Any exception, including one from the database call, is stored here instead of
                // being rethrown. Callers must check OperationException as well as the error
                // messages.
                vResult.OperationException = new SerializableException(pException);
            }

            return vResult;
        }
        #endregion

	#region List
        /// <summary>
        /// Executa a listagem.
        /// </summary>
        /// <param name="pConnInfo">Informações de conexão. </param>
        /// <param name="pFieldValues">Campos de parametro.</param>
        /// <param name="pPage">Atual pagina da consulta.
        /// <para>Passar "0" para consultar todas as linhas.</para> </param>
        /// <param name="pRowCount"> Quantidade de linhas da consulta.
        /// <para>Passar "0" para consultar todas as linhas.</para></param>
        /// <returns>Retorna um OperationResult com um DataTable no ReturnObject e se ocorreu erros no campo P_RESULT e maiores detalhes sobre estes erros no campo P_RESULT_MSG.</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // A page of 0 and a row count of 0 together select the unpaged path in the full
            // overload.
            return List(pConnInfo, pFieldValues, 0, 0);
        }
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            OperationResult vResult = new OperationResult();
            string vBdProc = "WADM_SEL_SAMVALIDITYPARAMETER";
            List<IDataParameter> vParameters = new List<IDataParameter>();
            // The database is created before the try block, so a failure here reaches the caller
            // instead of being stored in the OperationResult.
            DataBase vDb = Instance.CreateDatabase(pConnInfo);
            IDataParameter vParameter;

            try
            {
                SqlQuery vSqlQuery = new SqlQuery(vDb, vBdProc);

		vParameter = vSqlQuery.DataBase.CreateParameter();
			((OracleParameter)vParameter).OracleType = OracleType.Number;
			vParameter.ParameterName = "P_PROC_VERSION";
			vParameter.Direction = ParameterDirection.Input;
			vParameter.Value = 15001;
			vParameters.Add(vParameter);
	
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameter).Size = 1000;
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Cursor;
                vParameter.ParameterName = "P_CUR";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vSqlQuery.Parameters.AddRange(vParameters);
                // Every row is fetched only when both values are 0. If either is non-zero, the
                // paged overload runs with both values as given, for example page 2 with row count
                // 0.
                if(pPage == 0 && pRowCount == 0)
                    vResult.ReturnObject = vSqlQuery.ExecuteDataTableProc();
                else
                    vResult.ReturnObject = vSqlQuery.ExecuteDataTableProc(pPage, pRowCount);

            
                // The status is checked after the rows are fetched, so ReturnObject may already
                // hold a DataTable when the error message is added.
                if (vSqlQuery.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception pException)
            {
                vResult.OperationException = new SerializableException(pException);
            }

            return vResult;
        }
        #endregion
    }
}
