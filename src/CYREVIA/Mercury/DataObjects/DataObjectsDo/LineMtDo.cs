/*
 * Wraps two Oracle stored procedures behind static methods that take a DataFieldCollection of
 * column values and return an OperationResult instead of throwing. Save writes one LineMt row
 * through WADM_ADD_LINEMT inside the caller's Transaction and hands back the id the procedure
 * returns. List opens its own database from a ConnectionInfo, sends the filter values present in
 * the collection to WADM_SEL_LINEMT, and returns the rows as a data table, paged or not. Both
 * methods build their parameters one at a time into a list and add the list in one step. They then
 * read the status and message outputs back by position, so the order in which parameters are added
 * is part of the contract.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;
using System.Data.OracleClient;
using System.Data.SqlClient;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Classe de serviço para o objeto LineMt
    /// </summary>
    /// <remarks>
    /// Descrição: Classe que contém os serviços  relacionados à tabela de LineMt do banco de dados.
    /// </remarks>
    public static class LineMtDo
    {
        /// <summary>
        ///  Implementa os serviços de salvar os dados da tabela de LineMt
        /// </summary>
        /// <param name="pValues">Valores que serão salvos no banco de dados.</param>
        /// <param name="pTransaction">Transação utilizada na operação.</param>
        /// <returns>
        /// OperationResult, contendo o último Id inserido
        /// </returns>        
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // The result is created with the table name and the class name, and its IsValid flag
            // decides below whether the procedure runs at all.
            OperationResult lOpResult = new OperationResult(TableDefinitions.LineMtTd.TableName, "LineMtDo");

            // A single parameter variable is reused: each block creates a fresh parameter,
            // configures it and adds it to the list before the next one is created.
            IDataParameter lParameter;

            // Parameters go into this list in the order they are built, and that order fixes the
            // indexes read after execution: P_RESULT ends up at 1, P_RESULT_MSG at 2 and P_LM_ID
            // at 8.
            List<IDataParameter> lArParameters = new List<IDataParameter>();

            // Assigned inside the try, so any failure while building the query is caught and
            // recorded like a failure in the call itself.
            SqlQuery lSqlQuery = null;

            // When the result starts out invalid, no query is built and the unchanged result is
            // returned as it is.
            if (lOpResult.IsValid)
            {
                try
                {
                    // The query runs in the caller's transaction, and this method neither commits
                    // nor rolls back, so the caller owns the transaction's outcome.
                    lSqlQuery = new SqlQuery(pTransaction, "WADM_ADD_LINEMT");

                    // Each block casts the created parameter to OracleParameter to set its Oracle
                    // type, so it relies on the database layer creating Oracle parameters.
                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.UInt32;
                    // A fixed version value is sent as the first input on every call, and List
                    // sends the same value.
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = "12001";

                    lArParameters.Add(lParameter);
                    
                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.UInt32;
                    // Index 1 in the parameter list. The procedure's status code comes back here,
                    // and the check after execution treats any text other than "0" as a failure.
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;

                    lArParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.VarChar;
                    (lParameter as OracleParameter).Size = 200;
                    // Index 2, which carries the failure text. The size of 200 limits how much of
                    // the procedure's message can come back.
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;

                    lArParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.UInt32;
                    // From here on the inputs follow one pattern: if a key is in the collection,
                    // its value is sent, converted with DBToDecimal for numeric columns, and if
                    // the key is absent, DBNull is sent. Absent keys therefore still reach the
                    // procedure, as nulls.
                    lParameter.ParameterName = "P_ISS_ID";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._ISS_ID))
                        lParameter.Value = (pValues[LineMtTd._ISS_ID].DBToDecimal());
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_LG_ID_INTEG";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._LG_ID_INTEG))
                        lParameter.Value = (pValues[LineMtTd._LG_ID_INTEG].DBToDecimal());
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.VarChar;
                    // Text columns are sent as the value's ToString() result with no length or
                    // trimming check, and an absent key sends DBNull rather than an empty string.
                    lParameter.ParameterName = "P_LM_DESC";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._LM_DESC))
                        lParameter.Value = pValues[LineMtTd._LM_DESC].ToString();
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);


                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_LM_DESCSHORT";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._LM_DESCSHORT))
                        lParameter.Value = pValues[LineMtTd._LM_DESCSHORT].ToString();
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_LM_EXTCODE";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._LM_EXTCODE))
                        lParameter.Value = (pValues[LineMtTd._LM_EXTCODE].DBToDecimal());
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.UInt32;
                    // Index 8 and the only InputOutput parameter. Whatever is sent here, a given
                    // id or DBNull when the key is absent, the value the procedure leaves in it is
                    // what Save returns on success. For example, sending id 57 returns whatever
                    // the procedure writes back, which the code does not check against 57.
                    lParameter.ParameterName = "P_LM_ID";
                    lParameter.Direction = ParameterDirection.InputOutput;

                    if (pValues.ContainsKey(LineMtTd._LM_ID))
                        lParameter.Value = (pValues[LineMtTd._LM_ID].DBToDecimal());
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.DateTime;
                    // The date is converted with DBToDateTime instead of being passed as the raw
                    // collection value.
                    lParameter.ParameterName = "P_LM_REGDATE";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._LM_REGDATE))
                        lParameter.Value = (pValues[LineMtTd._LM_REGDATE].DBToDateTime());
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);
                    
                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_LM_REGUSER";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._LM_REGUSER))
                        lParameter.Value = pValues[LineMtTd._LM_REGUSER].ToString();
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_LM_SECTION";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._LM_SECTION))
                        lParameter.Value = (pValues[LineMtTd._LM_SECTION].DBToDecimal());
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.Char;
                    lParameter.ParameterName = "P_LM_STATUS";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._LM_STATUS))
                        lParameter.Value = pValues[LineMtTd._LM_STATUS].ToString();
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_LM_VIADESC";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._LM_VIADESC))
                        lParameter.Value = pValues[LineMtTd._LM_VIADESC].ToString();
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);
                    
                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_LOC_CODE";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._LOC_CODE))
                        lParameter.Value = pValues[LineMtTd._LOC_CODE].ToString();
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_LR_ID";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._LR_ID))
                        lParameter.Value = (pValues[LineMtTd._LR_ID].DBToDecimal());
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_LSG_ID";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._LSG_ID))
                        lParameter.Value = (pValues[LineMtTd._LSG_ID].DBToDecimal());
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_LT_CODE";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._LT_CODE))
                        lParameter.Value = pValues[LineMtTd._LT_CODE].ToString();
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_LM_INTEGRATIONFACTOR";
                    lParameter.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(LineMtTd._LM_INTEGRATIONFACTOR))
                        lParameter.Value = (pValues[LineMtTd._LM_INTEGRATIONFACTOR].DBToDecimal());
                    else
                        lParameter.Value = DBNull.Value;

                    lArParameters.Add(lParameter);
                                        
                    lParameter = lSqlQuery.DataBase.CreateParameter();

                    (lParameter as OracleParameter).OracleType = OracleType.Number;
                    // Unlike every other input, this key is read without a ContainsKey check, so
                    // callers supply it on every call. Any exception from the lookup or the
                    // conversion ends in the catch block below.
                    lParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    lParameter.Direction = ParameterDirection.Input;

                    lParameter.Value = (pValues[LineMtTd._FL_UPDONLYSTATUS].DBToDecimal());

                    lArParameters.Add(lParameter);

                    // All parameters are attached together only after every value has been
                    // converted, so a conversion failure leaves the query without any parameters.
                    lSqlQuery.Parameters.AddRange(lArParameters);

                    // The output and InputOutput values are read back from the same parameter
                    // objects after this call.
                    lSqlQuery.ExecuteNonQueryProc();

                    // The status at index 1 is compared as text. Any value other than "0" adds the
                    // message from index 2 as an error and leaves ReturnObject unset. "0" returns
                    // the P_LM_ID output at index 8.
                    if (lSqlQuery.Parameters[1].Value.ToString() != "0")
                        lOpResult.AddErrorMessage(lSqlQuery.Parameters[2].Value.ToString());
                    else
                        lOpResult.ReturnObject = lSqlQuery.Parameters[8].Value;
                }
                catch (Exception ex)
                {
                    // Exceptions are wrapped in a SerializableException and stored on the result
                    // rather than rethrown, so callers must inspect the result to notice a
                    // failure.
                    lOpResult.OperationException = new SerializableException(ex);
                }
            }

            // This single return covers all cases: success with the id, a status error with its
            // message, a stored exception, or a result that was invalid from the start.
            return lOpResult;
        }

       /// <summary>
       /// Implementa os serviços de listagem dos dados da tabela de LineMt
       /// </summary>
       /// <param name="pConnInfo">Informações de conexão com o banco de dados</param>
       /// <param name="pFieldValues">Filtro para obter os dados desejados da tabela</param>
       /// <param name="pSortExpression">Expressão de ordenação da consulta aos dados</param>
       /// <param name="pPage">Número da página que será listada</param>
       /// <param name="pRowCount">Quantidade de linhas que serão listadas por página</param>
       /// <returns>
       /// Retorna OperationResult, contendo o resultado da operação de listagem
       /// </returns>
       public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression, int pPage, int pRowCount)
       {
           // Unlike Save, this result is built without arguments and has no IsValid gate, so the
           // procedure is always attempted.
           OperationResult lOpResult = new OperationResult();

           List<IDataParameter> lParameters = new List<IDataParameter>();

           // The database object comes from the connection info rather than from a transaction, so
           // the listing runs outside any caller transaction. It is created before the try block,
           // so a failure here is not caught by this method.
           DataBase lDataBase = Instance.CreateDatabase(pConnInfo);

           try
           {
               // The parameter positions must again keep P_RESULT at index 1 and P_RESULT_MSG at
               // index 2, because both are read by index after execution.
               SqlQuery lSqlQuery = new SqlQuery(lDataBase, "WADM_SEL_LINEMT");

               IDataParameter lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.UInt32;
               lParameter.ParameterName = "P_PROC_VERSION";
               lParameter.Direction = ParameterDirection.Input;
               lParameter.Value = "12001";

               lParameters.Add(lParameter);
               
               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.UInt32;
               // No initial value is set on this output, unlike Save, which starts it at 0.
               lParameter.ParameterName = "P_RESULT";
               lParameter.Direction = ParameterDirection.Output;
               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.VarChar;
               (lParameter as OracleParameter).Size = 10000;
               // A size of 10000 allows a much longer message than Save's 200.
               lParameter.ParameterName = "P_RESULT_MSG";
               lParameter.Direction = ParameterDirection.Output;

               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.Char;
               lParameter.ParameterName = "P_LM_STATUS";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._LM_STATUS))
                   lParameter.Value = pFieldValues[LineMtTd._LM_STATUS].ToString();
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.UInt32;
               lParameter.ParameterName = "P_TP_ID";
               lParameter.Direction = ParameterDirection.Input;

               // The provider id is read under the key defined in TransportProvidersTd, not in
               // LineMtTd, so callers filter by provider using that key.
               if (pFieldValues.ContainsKey(TransportProvidersTd._TP_ID))
                   lParameter.Value = (pFieldValues[TransportProvidersTd._TP_ID].DBToDecimal());
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.UInt32;
               // This start bound and the end bound below are independent inputs: either one can
               // be sent on its own, and an absent one goes as DBNull.
               lParameter.ParameterName = "P_LM_ID_START";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._LM_ID_START))
                   lParameter.Value = (pFieldValues[LineMtTd._LM_ID_START].DBToDecimal());
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.UInt32;
               lParameter.ParameterName = "P_LM_ID_END";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._LM_ID_END))
                   lParameter.Value = (pFieldValues[LineMtTd._LM_ID_END].DBToDecimal());
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.UInt32;
               lParameter.ParameterName = "P_LM_ID";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._LM_ID))
                   lParameter.Value = (pFieldValues[LineMtTd._LM_ID].DBToDecimal ());
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.VarChar;
               // The exclusion filter is sent as text, so whatever the collection holds under this
               // key is passed through ToString() unchanged.
               lParameter.ParameterName = "P_NOT_LM_ID";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._NOT_LM_ID))
                   lParameter.Value = pFieldValues[LineMtTd._NOT_LM_ID].ToString();
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               
               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.Cursor;
               // Index 9 is a cursor output whose rows feed the data table produced when the query
               // is executed. It needs no input value.
               lParameter.ParameterName = "P_CUR";
               lParameter.Direction = ParameterDirection.Output;
               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.VarChar;
               lParameter.ParameterName = "P_LOC_CODE";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._LOC_CODE))
                   lParameter.Value = pFieldValues[LineMtTd._LOC_CODE].ToString();
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.VarChar;
               lParameter.ParameterName = "P_LM_DESC";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._LM_DESC))
                   lParameter.Value = pFieldValues[LineMtTd._LM_DESC].ToString();
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.VarChar;
               lParameter.ParameterName = "P_LM_DESCSHORT";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._LM_DESCSHORT))
                   lParameter.Value = pFieldValues[LineMtTd._LM_DESCSHORT].ToString();
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.VarChar;
               lParameter.ParameterName = "P_LT_CODE";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._LT_CODE))
                   lParameter.Value = pFieldValues[LineMtTd._LT_CODE].ToString();
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.VarChar;
               lParameter.ParameterName = "P_LM_VIADESC";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._LM_VIADESC))
                   lParameter.Value = pFieldValues[LineMtTd._LM_VIADESC].ToString();
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.Number;
               lParameter.ParameterName = "P_LR_ID";
               lParameter.Direction = ParameterDirection.Input;

               // This filter and the other Number filters below pass the raw collection value with
               // no DBToDecimal conversion, unlike Save, which converts the same columns.
               if (pFieldValues.ContainsKey(LineMtTd._LR_ID))
                   lParameter.Value = pFieldValues[LineMtTd._LR_ID];
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.VarChar;
               // The section is sent here as VarChar text, while Save sends the same column as a
               // numeric value.
               lParameter.ParameterName = "P_LM_SECTION";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._LM_SECTION))
                   lParameter.Value = pFieldValues[LineMtTd._LM_SECTION].ToString();
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.Number;
               lParameter.ParameterName = "P_ISS_ID";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._ISS_ID))
                   lParameter.Value = pFieldValues[LineMtTd._ISS_ID];
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.Number;
               lParameter.ParameterName = "P_LM_EXTCODE";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._LM_EXTCODE))
                   lParameter.Value = pFieldValues[LineMtTd._LM_EXTCODE];
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);
               
               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.Number;
               lParameter.ParameterName = "P_LSG_ID";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._LSG_ID))
                   lParameter.Value = pFieldValues[LineMtTd._LSG_ID];
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);
               
               lParameter = lSqlQuery.DataBase.CreateParameter();

               (lParameter as OracleParameter).OracleType = OracleType.Number;
               lParameter.ParameterName = "P_LG_ID_INTEG";
               lParameter.Direction = ParameterDirection.Input;

               if (pFieldValues.ContainsKey(LineMtTd._LG_ID_INTEG))
                   lParameter.Value = pFieldValues[LineMtTd._LG_ID_INTEG];
               else
                   lParameter.Value = DBNull.Value;

               lParameters.Add(lParameter);

               // All filters are attached in one step. Every filter is always present, either with
               // a value or as DBNull.
               lSqlQuery.Parameters.AddRange(lParameters);

               // The overload without paging arguments is used only when the sort is empty and
               // both page and row count are 0. For example, page 2 with a row count of 0 still
               // takes the paged overload.
               if (string.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
                   lOpResult.ReturnObject = lSqlQuery.ExecuteDataTableProc();
               else
                   lOpResult.ReturnObject = lSqlQuery.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);

               // Here only a status of exactly "1" counts as an error, and the returned table
               // stays in ReturnObject even then, so a caller can receive both rows and an error
               // message.
               if (lSqlQuery.Parameters[1].Value.ToString() == "1")
                   lOpResult.AddErrorMessage(lSqlQuery.Parameters[2].Value.ToString());
           }
           catch (Exception ex)
           {
               // As in Save, a failure during the query or the paging is stored on the result as a
               // SerializableException instead of propagating.
               lOpResult.OperationException = new SerializableException(ex);
           }

           // The result holds the data table, an error message, a stored exception, or a mix of
           // these.
           return lOpResult;
       }
       }
}
