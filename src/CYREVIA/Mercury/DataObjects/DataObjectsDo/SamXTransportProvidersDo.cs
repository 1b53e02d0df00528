/*
 * Saves and lists SamXTransportProviders records through Oracle stored procedures. Save sends a TP
 * id, registration data and three optional list strings to the add procedure within the caller's
 * Transaction, then returns the TP id value as the procedure leaves it. List opens a database from
 * a ConnectionInfo, sends eight optional filters (each as DBNull when its key is missing) and
 * reads the rows as a DataTable. Both methods build a fixed-order parameter list whose first three
 * entries are a version number, a status code and a status message, and both read those outputs
 * back by index. Procedure failures become error messages, and exceptions are stored on the result
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public class SamXTransportProvidersDo
    {

        #region Save

        /// <summary>
        /// Runs in the caller's transaction, so commit or rollback stays with the caller. The
        /// result is labelled with the table name and this class name.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult vResult = new OperationResult(SamXTransportProvidersTd.TableName, "SamXTransportProvidersDo");
            string vBdProc = "WADM_ADD_SAMXTRANSPROV";
            IDataParameter vParameter;
            List<IDataParameter> vParameters = new List<IDataParameter>();

            try
            {
                SqlQuery vSqlQuery = new SqlQuery(pTransaction, vBdProc);

		// The header parameters at positions 0 to 2 must stay first, because the status code and
		// message are read back from positions 1 and 2.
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
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // P_TP_ID is read without a ContainsKey check, unlike the list flags below, so
                // pValues has to contain it. Because it is InputOutput, its value after execution
                // (position 3) becomes the ReturnObject.
                vParameter.ParameterName = "P_TP_ID";
                vParameter.Direction = ParameterDirection.InputOutput;
                vParameter.Value = pValues[SamXTransportProvidersTd._TP_ID].DBToDecimal();
		vParameters.Add(vParameter);
	
	
		vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.DateTime;
                vParameter.ParameterName = "P_SAMTP_REGDATE";
                vParameter.Direction = ParameterDirection.Input;
                // Registration date and registration user are also read without a key check, so
                // both keys are required.
                vParameter.Value = pValues[SamXTransportProvidersTd._SAMTP_REGDATE].DBToDateTime();
		vParameters.Add(vParameter);
	
		vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                vParameter.ParameterName = "P_SAMTP_REGUSER";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = pValues[SamXTransportProvidersTd._SAMTP_REGUSER].ToString();
		vParameters.Add(vParameter);
	
		vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                // Each of the three list strings is optional: a missing key sends DBNull, and a
                // present one is sent as the field's ToString() form.
                vParameter.ParameterName = "P_FL_LINKLIST";
                vParameter.Direction = ParameterDirection.Input;
		if (pValues.ContainsKey(SamXTransportProvidersTd._FL_LINKLIST))
                	vParameter.Value = pValues[SamXTransportProvidersTd._FL_LINKLIST].ToString();
		else
                	vParameter.Value = System.DBNull.Value;

		vParameters.Add(vParameter);
	
		vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                vParameter.ParameterName = "P_FL_REMOVELIST";
                vParameter.Direction = ParameterDirection.Input;
		if (pValues.ContainsKey(SamXTransportProvidersTd._FL_REMOVELIST))
                	vParameter.Value = pValues[SamXTransportProvidersTd._FL_REMOVELIST].ToString();
		else
                	vParameter.Value = System.DBNull.Value;

		vParameters.Add(vParameter);
	
		vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                vParameter.ParameterName = "P_FL_MOVELIST";
                vParameter.Direction = ParameterDirection.Input;
		if (pValues.ContainsKey(SamXTransportProvidersTd._FL_MOVELIST))
                	vParameter.Value = pValues[SamXTransportProvidersTd._FL_MOVELIST].ToString();
		else
                	vParameter.Value = System.DBNull.Value;

		vParameters.Add(vParameter);
	

                // After AddRange the positions are 1 = P_RESULT, 2 = P_RESULT_MSG and 3 = P_TP_ID.
                // Reordering any of the first four parameters changes what these indexes read.
                vSqlQuery.Parameters.AddRange(vParameters);
                vSqlQuery.ExecuteNonQueryProc();
                // Any status other than "0" records the message as an error and leaves
                // ReturnObject unassigned. A status of "0" returns the P_TP_ID output value.
                if (vSqlQuery.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vSqlQuery.Parameters[2].Value.ToString());
		else 
                vResult.ReturnObject = vSqlQuery.Parameters[3].Value;
            }
            catch (Exception pException)
            {
                // Exceptions from building parameters or from execution are kept on the result and
                // not rethrown, so callers must check OperationException.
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
            // Zeros for both page and row count request the unpaged path in the full overload.
            return List(pConnInfo, pFieldValues, 0, 0);
        }
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            // The database and the query are created before the try block, so an exception from
            // either propagates to the caller instead of being stored in the OperationResult.
            List<IDataParameter> vSPParameters = new List<IDataParameter>();
            DataBase vDb = Instance.CreateDatabase(pConnInfo);
            SqlQuery vSqlQuery = new SqlQuery(vDb, "WADM_SEL_SAMXTRANSPROV");
            // Unlike the other List in this namespace, this result carries the table and class
            // names, matching the one built by Save.
            OperationResult vResult = new OperationResult(SamXTransportProvidersTd.TableName, "SamXTransportProvidersDo");
            IDataParameter vParameter;
            try
            {
                // The same three-parameter header as Save, in the same order. The status code and
                // message are read from positions 1 and 2 after the fetch.
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_PROC_VERSION";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = 15001;
                vSPParameters.Add(vParameter);

                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vSPParameters.Add(vParameter);

                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameter).Size = 1000;
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vSPParameters.Add(vParameter);

        // Every filter below follows one pattern: the value from pFieldValues when its key is
        // present, otherwise DBNull. An empty collection therefore sends all eight filters as
        // DBNull.
        vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_TP_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(SamXTransportProvidersTd._TP_ID))
                    vParameter.Value = pFieldValues[SamXTransportProvidersTd._TP_ID].DBToDecimal();
                else
                    vParameter.Value = System.DBNull.Value;
                vSPParameters.Add(vParameter);

        vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_ISS_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(SamXTransportProvidersTd._ISS_ID))
                    vParameter.Value = pFieldValues[SamXTransportProvidersTd._ISS_ID].DBToDecimal();
                else
                    vParameter.Value = System.DBNull.Value;
                vSPParameters.Add(vParameter);

        vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_STP_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(SamXTransportProvidersTd._STP_ID))
                    vParameter.Value = pFieldValues[SamXTransportProvidersTd._STP_ID].DBToDecimal();
                else
                    vParameter.Value = System.DBNull.Value;
                vSPParameters.Add(vParameter);

        vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // The start and end filters are both converted with DBToDecimal and sent as Number
                // parameters, like the id and flag filters.
                vParameter.ParameterName = "P_FL_SAM_SNRSTART";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(SamXTransportProvidersTd._FL_SAM_SNRSTART))
                    vParameter.Value = pFieldValues[SamXTransportProvidersTd._FL_SAM_SNRSTART].DBToDecimal();
                else
                    vParameter.Value = System.DBNull.Value;
                vSPParameters.Add(vParameter);

        vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_FL_SAM_SNREND";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(SamXTransportProvidersTd._FL_SAM_SNREND))
                    vParameter.Value = pFieldValues[SamXTransportProvidersTd._FL_SAM_SNREND].DBToDecimal();
                else
                    vParameter.Value = System.DBNull.Value;
                vSPParameters.Add(vParameter);

        vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Char;
                vParameter.ParameterName = "P_FL_SAM_INTSNR";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(SamXTransportProvidersTd._FL_SAM_INTSNR))
                    vParameter.Value = pFieldValues[SamXTransportProvidersTd._FL_SAM_INTSNR];
                else
                    vParameter.Value = System.DBNull.Value;
                vSPParameters.Add(vParameter);

        vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_FL_AVAILABLE";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(SamXTransportProvidersTd._FL_AVAILABLE))
                    vParameter.Value = pFieldValues[SamXTransportProvidersTd._FL_AVAILABLE].DBToDecimal();
                else
                    vParameter.Value = System.DBNull.Value;
                vSPParameters.Add(vParameter);

        vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_FL_ACTIVE";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(SamXTransportProvidersTd._FL_ACTIVE))
                    vParameter.Value = pFieldValues[SamXTransportProvidersTd._FL_ACTIVE].DBToDecimal();
                else
                    vParameter.Value = System.DBNull.Value;
                vSPParameters.Add(vParameter);

        

                // The cursor output is added last, after all filters, as the REF CURSOR through
                // which the procedure returns its result rows.
                vParameter = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Cursor;
                vParameter.ParameterName = "P_CUR";
                vParameter.Direction = ParameterDirection.Output;
                vSPParameters.Add(vParameter);

                // The parameters are sent in list order: header first, then the eight filters,
                // then the cursor.
                vSqlQuery.Parameters.AddRange(vSPParameters);
                // Every row is fetched only when both values are 0. Otherwise the paged overload
                // gets both values as given, for example pPage 3 with pRowCount 50.
                if (pPage==0 && pRowCount==0)
                    vResult.ReturnObject = vSqlQuery.ExecuteDataTableProc();
                else
                    vResult.ReturnObject = vSqlQuery.ExecuteDataTableProc(pPage,pRowCount);

                // This check runs after the fetch, so ReturnObject may already hold a DataTable
                // when the error message is added.
                if (vSqlQuery.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception pException)
            {
                // Exceptions raised inside the try, including those from execution, are stored on
                // the result instead of being thrown.
                vResult.OperationException = new SerializableException(pException);
            }

            return vResult;
        }
        #endregion

    }
}
