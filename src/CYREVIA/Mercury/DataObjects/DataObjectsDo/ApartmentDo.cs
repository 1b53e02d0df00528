/*
 * Runs two Oracle stored procedures through static methods that report their outcome in an
 * OperationResult instead of throwing. Save fills the parameters of WADM_ADD_APARTMENT from a
 * DataFieldCollection and executes it inside the caller's Transaction. Both List overloads get
 * their own DataBase from a ConnectionInfo and call WADM_SEL_APARTMENT: one takes filters from a
 * collection and optional paging, the other takes a single AP_ID. Each call starts with the same
 * three parameters: a fixed version value, a numeric result code and a result message. After
 * execution, the code and message are read back by their position in the parameter list.
 */
namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OracleClient;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;
    
    /// <summary>
    /// Responsável por manipular Dados de ApartmentDo no Banco de Dados.
    /// </summary>
    public static class ApartmentDo
    {
        /// <summary>
        ///  Insere ou Atualiza Dados de ApartmentDo no Banco de Dados.
        /// </summary>        
        /// <returns>Retorna o Valor Chave</returns>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // Built before any database work, so it can be returned whether or not the procedure
            // ran; it ends up holding the returned key, an error message or a wrapped exception.
            OperationResult result = new OperationResult(ApartmentTd.TableName, "ApartmentDo");

            IDataParameter parameter;
            // Parameters are gathered here and attached in one AddRange. Their order matters
            // because results are read back by index afterwards: 1 is P_RESULT, 2 is P_RESULT_MSG
            // and 3 is P_AP_ID, so inserting a parameter before those shifts every read.
            List<IDataParameter> parameters = new List<IDataParameter>();

            SqlQuery query = null;

            // The procedure runs only when the freshly built result reports itself valid;
            // otherwise the result is returned as built and the database is never touched.
            if (result.IsValid)
            {
                try
                {
                    // The query joins the caller's transaction, and Save neither commits nor rolls
                    // back, so whoever owns pTransaction decides whether the change persists.
                    query = new SqlQuery(pTransaction, "WADM_ADD_APARTMENT");

                    // Every parameter is created by the query's DataBase and then cast to
                    // OracleParameter to set its OracleType, so this code works only when that
                    // DataBase produces OracleParameter instances; otherwise the cast throws and
                    // the exception is caught below.
                    parameter = query.DataBase.CreateParameter();

                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    // A fixed version value is sent on every call; both List overloads send the
                    // same value.
                    parameter.Value = "12001";

                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();

                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    // The procedure writes its result code here, and it is examined after
                    // execution at index 1; the 0 is only its initial value.
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = 0;

                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();

                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 200;
                    // The Size set just above (200 here, 1000 in the List methods) gives the
                    // output string its capacity and so bounds how long a message the provider can
                    // hand back.
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = string.Empty;

                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();

                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_AP_ID";
                    // InputOutput: an existing AP_ID is sent when pValues holds one and DBNull
                    // when it does not; in both cases the value left here after execution becomes
                    // ReturnObject on success.
                    parameter.Direction = ParameterDirection.InputOutput;

                    // Every optional field follows this pattern: a key missing from pValues is
                    // still sent, as DBNull, so the procedure always receives the full parameter
                    // set rather than a shorter list.
                    if (pValues.ContainsKey(ApartmentTd._AP_ID))
                    {
                        parameter.Value = pValues[ApartmentTd._AP_ID].DBToDecimal();
                    }
                    else
                    {
                        parameter.Value = DBNull.Value;
                    }
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();

                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_CND_ID";
                    parameter.Direction = ParameterDirection.Input;

                    // P_CND_ID is input only, unlike P_AP_ID, so no value comes back through it
                    // after execution.
                    if (pValues.ContainsKey(ApartmentTd._CND_ID))
                    {
                        parameter.Value = pValues[ApartmentTd._CND_ID].DBToDecimal();
                    }
                    else
                    {
                        parameter.Value = DBNull.Value;
                    }
                    parameters.Add(parameter);
	                
	                parameter = query.DataBase.CreateParameter();

	                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
	                parameter.ParameterName = "P_AP_REFERENCENAME";
	                parameter.Direction = ParameterDirection.Input;

	                if (pValues.ContainsKey(ApartmentTd._AP_REFERENCENAME))
	                {
        	            parameter.Value = pValues[ApartmentTd._AP_REFERENCENAME].ToString();
                    }
	                else
	                {
		                parameter.Value = DBNull.Value;
	                }
	
	                parameters.Add(parameter);

	                parameter = query.DataBase.CreateParameter();

	                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
	                parameter.ParameterName = "P_AP_APARTMENTNUMBER";
	                parameter.Direction = ParameterDirection.Input;

	                if (pValues.ContainsKey(ApartmentTd._AP_APARTMENTNUMBER))
	                {
        	            parameter.Value = pValues[ApartmentTd._AP_APARTMENTNUMBER].ToString();
                    }
	                else
	                {
		                parameter.Value = DBNull.Value;
	                }
	
	                parameters.Add(parameter);

	                parameter = query.DataBase.CreateParameter();

	                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
	                parameter.ParameterName = "P_AP_APARTMENTRGI";
	                parameter.Direction = ParameterDirection.Input;

	                if (pValues.ContainsKey(ApartmentTd._AP_APARTMENTRGI))
	                {
        	            parameter.Value = pValues[ApartmentTd._AP_APARTMENTRGI].ToString();
                    }
	                else
	                {
		                parameter.Value = DBNull.Value;
	                }
	
	                parameters.Add(parameter);

	                parameter = query.DataBase.CreateParameter();

	                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
	                parameter.ParameterName = "P_AP_STATUS";
	                parameter.Direction = ParameterDirection.Input;

	                if (pValues.ContainsKey(ApartmentTd._AP_STATUS))
	                {
        	            parameter.Value = pValues[ApartmentTd._AP_STATUS].ToString();
                    }
	                else
	                {
		                parameter.Value = DBNull.Value;
	                }
	
	                parameters.Add(parameter);

	                parameter = query.DataBase.CreateParameter();

	                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
	                parameter.ParameterName = "P_AP_REGDATE";
	                parameter.Direction = ParameterDirection.Input;

	                // Dates go through DBToDateTime, numeric fields through DBToDecimal and text
	                // fields through ToString; the converted value, not the raw collection item,
	                // is what gets bound.
	                if (pValues.ContainsKey(ApartmentTd._AP_REGDATE))
	                {
                        parameter.Value = pValues[ApartmentTd._AP_REGDATE].DBToDateTime();
                    }
	                else
	                {
		                parameter.Value = DBNull.Value;
	                }
	
	                parameters.Add(parameter);

	                parameter = query.DataBase.CreateParameter();

	                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
	                parameter.ParameterName = "P_AP_REGUSER";
	                parameter.Direction = ParameterDirection.Input;

	                if (pValues.ContainsKey(ApartmentTd._AP_REGUSER))
	                {
        	            parameter.Value = pValues[ApartmentTd._AP_REGUSER].ToString();
                    }
	                else
	                {
		                parameter.Value = DBNull.Value;
	                }
	
	                parameters.Add(parameter);

	                parameter = query.DataBase.CreateParameter();

	                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
	                // The freight flag goes through DBToDecimal into a UInt32-typed parameter
	                // here, while the List methods bind the same field as OracleType.Number.
	                parameter.ParameterName = "P_AP_FREIGHTENABLED";
	                parameter.Direction = ParameterDirection.Input;

	                if (pValues.ContainsKey(ApartmentTd._AP_FREIGHTENABLED))
	                {
                        parameter.Value = pValues[ApartmentTd._AP_FREIGHTENABLED].DBToDecimal();
                    }
	                else
	                {
		                parameter.Value = DBNull.Value;
	                }

	                parameters.Add(parameter);
                    
                    parameter = query.DataBase.CreateParameter();

                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    parameter.Direction = ParameterDirection.Input;

                    // Unlike the other fields, this one is read without a ContainsKey check, so
                    // pValues is expected to contain it; any exception raised by the lookup is
                    // caught below and stored in OperationException.
                    parameter.Value = pValues[ApartmentTd._FL_UPDONLYSTATUS].DBToDecimal();
	                
	                parameters.Add(parameter);
	
                    query.Parameters.AddRange(parameters);

                    // Executes without reading rows; the only results are the values the procedure
                    // leaves in the output parameters.
                    query.ExecuteNonQueryProc();

                    // Any code other than "0" is a failure: a returned 1 or 2 adds the
                    // P_RESULT_MSG text as an error and does not set ReturnObject, while 0 hands
                    // back the P_AP_ID output as the key.
                    if (query.Parameters[1].Value.ToString() != "0")
                    {
                        result.AddErrorMessage(query.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        result.ReturnObject = query.Parameters[3].Value;
                    }
                        
                }
                catch (Exception eXception)
                {
                    // Exceptions from building the parameters, executing or reading outputs are
                    // not rethrown; they are wrapped here, so callers must inspect the result to
                    // notice a failure.
                    result.OperationException = new SerializableException(eXception);
                }
            }

            // Reached after success, after a caught exception, and also when IsValid was false, in
            // which case the result is returned untouched.
            return result;
        }

        /// <summary>
        ///  Selecciona Dados de ApartmentDo.
        /// </summary>
        /// <returns>Retorna DataTable com resultado</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // Page 0 with row count 0 selects the unpaged execution path in the overload below.
            return List(pConnInfo, pFieldValues, 0, 0);
        }

        /// <summary>
        ///  Selecciona Dados de ApartmentDo.
        /// </summary>
        /// <returns>Retorna DataTable com resultado</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int resultCode = 0;
            string resultMessage = string.Empty;

            Data cursor = null;

            IDataParameter parameter;

            // Unlike Save, the List methods take no transaction and obtain their own DataBase.
            // This call sits before the try, so a failure here propagates to the caller instead of
            // landing in OperationException.
            DataBase database = Instance.CreateDatabase(pConnInfo);

            try
            {
                // The same procedure is used whether or not paging is requested; paging only
                // changes which execution call is made.
                SqlQuery query = new SqlQuery(database, "WADM_SEL_APARTMENT");

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value="12001";

                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                // resultCode and resultMessage only supply initial values and are never read back;
                // the outputs are read from query.Parameters instead.
                parameter.Value = resultCode;

                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = resultMessage;

                parameters.Add(parameter);
                
                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_AP_ID";
                parameter.Direction = ParameterDirection.Input;
                // P_AP_ID is always DBNull in this overload, so a key placed in pFieldValues is
                // ignored; selecting by key goes through the int overload below.
                parameter.Value = DBNull.Value;
                
                parameters.Add(parameter);
                
                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_AP_APARTMENTRGI";
                parameter.Direction = ParameterDirection.Input;

                // Filters follow the same rule as Save: a field absent from pFieldValues is sent
                // as DBNull. They are appended in a different order from Save, with
                // P_AP_APARTMENTRGI first and P_AP_STATUS last.
                if (pFieldValues.ContainsKey(ApartmentTd._AP_APARTMENTRGI))
                {
                    parameter.Value = pFieldValues[ApartmentTd._AP_APARTMENTRGI].ToString();
                }
                else
                {
                    parameter.Value = DBNull.Value;
                }

                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_CND_ID";
                parameter.Direction = ParameterDirection.Input;

                if (pFieldValues.ContainsKey(ApartmentTd._CND_ID))
                {
                    parameter.Value = pFieldValues[ApartmentTd._CND_ID].DBToDecimal();
                }
                else
                {
                    parameter.Value = DBNull.Value;
                }

                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_AP_APARTMENTNUMBER";
                parameter.Direction = ParameterDirection.Input;

                if (pFieldValues.ContainsKey(ApartmentTd._AP_APARTMENTNUMBER))
                {
                    parameter.Value = pFieldValues[ApartmentTd._AP_APARTMENTNUMBER].ToString();
                }
                else
                {
                    parameter.Value = DBNull.Value;
                }

                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_AP_REFERENCENAME";
                parameter.Direction = ParameterDirection.Input;

                if (pFieldValues.ContainsKey(ApartmentTd._AP_REFERENCENAME))
                {
                    parameter.Value = pFieldValues[ApartmentTd._AP_REFERENCENAME].ToString();
                }
                else
                {
                    parameter.Value = DBNull.Value;
                }

                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_AP_FREIGHTENABLED";
                parameter.Direction = ParameterDirection.Input;

                if (pFieldValues.ContainsKey(ApartmentTd._AP_FREIGHTENABLED))
                {
                    parameter.Value = pFieldValues[ApartmentTd._AP_FREIGHTENABLED].DBToDecimal();
                }
                else
                {
                    parameter.Value = DBNull.Value;
                }

                parameters.Add(parameter); 

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.Char;
                // P_AP_STATUS is typed Char here but VarChar in Save; both send the ToString of
                // the collection value.
                parameter.ParameterName = "P_AP_STATUS";
                parameter.Direction = ParameterDirection.Input;

                if (pFieldValues.ContainsKey(ApartmentTd._AP_STATUS))
                {
                    parameter.Value = pFieldValues[ApartmentTd._AP_STATUS].ToString();
                }
                else
                {
                    parameter.Value = DBNull.Value;
                }

                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                // Rows come back through this ref-cursor output; cursor contributes only its
                // initial null value.
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = cursor;

                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);

                // Both arguments must be zero for the unpaged call; any other pair, such as page 0
                // with 20 rows or page 3 with 0 rows, goes to the paged ExecuteDataTableProc
                // overload.
                if (pPage == 0 && pRowCount == 0)
                {
                    result.ReturnObject = query.ExecuteDataTableProc();
                }
                else
                {
                    result.ReturnObject = query.ExecuteDataTableProc(pPage, pRowCount);
                }

                // Only the code "1" is treated as failure here, whereas Save rejects anything but
                // "0". ReturnObject is already set, so a failing call returns both the
                // ExecuteDataTableProc value and the error message. These reads rely on P_RESULT
                // and P_RESULT_MSG staying at positions 1 and 2.
                if (query.Parameters[1].Value.ToString() == "1")
                {
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
                }
            }
            catch (Exception eXception)
            {
                // As in Save, exceptions are stored in the result instead of propagating.
                result.OperationException = new SerializableException(eXception);
            }

            return result;
        }
        
        /// <summary>
        ///  Selecciona Dados de ApartmentDo.
        /// </summary>
        /// <returns>Retorna DataTable com resultado</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, int pAP_ID)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            
            DataTable cursor = null;

            IDataParameter parameter;

            // As in the filtered overload, the DataBase is obtained outside the try, so a failure
            // here reaches the caller directly.
            DataBase database = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Calls the same procedure as the filtered overload, with every filter DBNull
                // except P_AP_ID, so only the key is passed as a filter value; the parameter order
                // mirrors that overload.
                SqlQuery query = new SqlQuery(database, "WADM_SEL_APARTMENT");

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = "12001";

                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = 0;

                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = string.Empty;

                parameters.Add(parameter);
                
                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_AP_ID";
                parameter.Direction = ParameterDirection.Input;
                // The int is sent as given, so an ID of 0 is passed as 0 rather than as DBNull.
                parameter.Value = pAP_ID;
                
                parameters.Add(parameter);
                
                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_AP_APARTMENTRGI";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = DBNull.Value;

                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_CND_ID";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = DBNull.Value;

                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_AP_APARTMENTNUMBER";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = DBNull.Value;

                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_AP_REFERENCENAME";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = DBNull.Value;

                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_AP_FREIGHTENABLED";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = DBNull.Value;

                parameters.Add(parameter); 

                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.Char;
                parameter.ParameterName = "P_AP_STATUS";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = DBNull.Value;

                parameters.Add(parameter);
               
                parameter = query.DataBase.CreateParameter();

                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = cursor;

                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);

                // This overload has no paging arguments and always takes the unpaged path.
                result.ReturnObject = query.ExecuteDataTableProc();

                // Same failure rule as the filtered overload: only code "1" adds the message, and
                // ReturnObject keeps the table either way.
                if (query.Parameters[1].Value.ToString() == "1")
                {
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
                }
            }
            catch (Exception eXception)
            {
                result.OperationException = new SerializableException(eXception);
            }

            return result;
        }
            
        
    }
}
