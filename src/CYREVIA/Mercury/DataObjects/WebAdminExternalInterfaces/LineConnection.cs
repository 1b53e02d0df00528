/*
 * Validates, saves, inactivates and lists connections between transport lines. Each public method
 * opens its own database from the supplied connection info and reports success, messages, fetched
 * data or a caught exception through an OperationResult. SaveRegister picks update or insert by
 * whether the values carry the connection id, runs the chosen private method inside one
 * transaction, and commits only when the result is valid. Delete uses the same transaction pattern
 * to set the status to inactive. Insert and Update run their validator first, stop early when it
 * fails, then hand the write to LineConnectionDo. The five list methods extend a base query from
 * LineConnectionQd with an AND clause and named parameter for each filter key present, add
 * active-status filters, and return the fetched data.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// All members are static, so callers use the class directly without creating an instance.
    /// </summary>
    [Serializable()]
    public class LineConnection
    {
        /// <summary>
        /// The conversion check runs first, and the required-field checks run only when it passed,
        /// so bad input reports only conversion errors. The eleven required checks are called one
        /// after another without stopping, so one pass collects every missing field. The connection
        /// id is not among them because an insert does not carry one.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(LineConnectionTd._LCO_LDIDDEST, pValues, pResult);
                GenericDataObject.ValidateRequired(LineConnectionTd._LCO_LDIDORIG, pValues, pResult);
                GenericDataObject.ValidateRequired(LineConnectionTd._LCO_PRICE, pValues, pResult);
                GenericDataObject.ValidateRequired(LineConnectionTd._LCO_PRVIDORIG, pValues, pResult);
                GenericDataObject.ValidateRequired(LineConnectionTd._LCO_PRVIDDEST, pValues, pResult);
                GenericDataObject.ValidateRequired(LineConnectionTd._LCO_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(LineConnectionTd._LCO_REGUSER, pValues, pResult);
                GenericDataObject.ValidateRequired(LineConnectionTd._LCO_STARTDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(LineConnectionTd._LCO_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(LineConnectionTd._LCO_TIME, pValues, pResult);
                GenericDataObject.ValidateRequired(LineConnectionTd._LCO_TIMEOUTFARE, pValues, pResult);
            }
        }

        /// <summary>
        /// Check required fields for update.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                // Only the id is required on update, so a caller may send any subset of the other
                // columns. Any that are present are still covered by the conversion check above.
                GenericDataObject.ValidateRequired(LineConnectionTd._LCO_ID, pValues, pResult);
            }
        }

        /// <summary>
        /// Save Line Connection
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {

            Transaction loDbTransaction = null;
            OperationResult loReturn = null;

            try
            {
                loReturn = new OperationResult();

                // The transaction is built on a fresh database from pConnInfo and passed to Insert
                // or Update, so the write and the commit or rollback below act on the same
                // transaction.
                loDbTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

                // Only the presence of the id key is tested, not its value. A collection holding
                // any LCO_ID entry is routed to Update, and one without it goes to Insert. The two
                // calls take their arguments in different orders.
                if (pValues.ContainsKey(LineConnectionTd._LCO_ID))
                    loReturn = Update(loDbTransaction, pConnInfo, pValues);
                else
                    loReturn = Insert(pConnInfo, loDbTransaction, pValues);

                // A validation failure returned early by Insert or Update makes the result invalid
                // without any write, and this branch then rolls back the unused transaction.
                if (loReturn.IsValid)
                    loDbTransaction.Commit();
                else
                    loDbTransaction.Rollback();
            }
            catch (Exception ex)
            {
                // This also catches exceptions from creating the database or the transaction. The
                // caller receives them inside the result rather than as a thrown exception.
                loReturn.OperationException = new SerializableException(ex);
            }
            return loReturn;
        }


        /// <summary>
        /// Inactivate a line connection
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pLineConnectionValues)
        {
            OperationResult loReturn = null;
            Transaction loDbTransaction = null;

            try
            {
                loReturn = new OperationResult();

                DataBase ldDatabase = Instance.CreateDatabase(pConnInfo);

                loDbTransaction = new Transaction(ldDatabase);


                // inativar registros
                pLineConnectionValues.Add(LineConnectionTd._LCO_STATUS, RegStatus.Inactive);

                // LineConnectionDo.Update is called directly, without ValidateUpdate, so the
                // presence of the id is not checked here. The status entry added just above
                // remains in the caller's collection after the method returns, because the same
                // object is modified.
                loReturn.ChildOperationResults.Add(LineConnectionDo.Update(loDbTransaction, pLineConnectionValues));

                if (loReturn.IsValid)
                {
                    // The message key is added only on the valid path, and before the commit. If
                    // the commit then throws, the catch below still receives a result that already
                    // carries the message.
                    loReturn.AddOperationMessage("DELETE_SUCCESSFUL");
                    loDbTransaction.Commit();
                }
                else
                    loDbTransaction.Rollback();
            }
            catch (Exception ex)
            {
                // The null check covers exceptions thrown by CreateDatabase or the Transaction
                // constructor, which happen before any transaction exists to roll back.
                if (loDbTransaction != null)
                    loDbTransaction.Rollback();

                loReturn.OperationException = new SerializableException(ex);
            }
            return loReturn;
        }


        /// <summary>
        /// Editar a conexão entre linhas
        /// </summary>
        private static OperationResult Update(Transaction pTransaction, ConnectionInfo pConnInfo, DataFieldCollection pLineConnectionValues)
        {
            OperationResult loReturn = null;

            try
            {
                loReturn = new OperationResult();
                // Validation runs before any database work, and it uses the same result object
                // that is returned.
                ValidateUpdate(pLineConnectionValues, loReturn);

                // Returning here writes nothing, and SaveRegister then sees an invalid result and
                // rolls back.
                if (!loReturn.IsValid)
                    return loReturn;

                // The data-layer update receives only the transaction, not the connection info, so
                // it writes inside the caller's transaction.
                loReturn.ChildOperationResults.Add(LineConnectionDo.Update(pTransaction, pLineConnectionValues));


                if (loReturn.IsValid)
                {
                    // The last child entry is the one added just above. Its return object is
                    // converted with Convert.ToDecimal, which turns a null into 0, and becomes
                    // this result's return object for SaveRegister to pass on.
                    loReturn.ReturnObject = Convert.ToDecimal(loReturn.ChildOperationResults[loReturn.ChildOperationResults.Count - 1].ReturnObject);
                    loReturn.AddOperationMessage("UpdateSucessfulyFare");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are recorded on the result instead of rethrown, so SaveRegister
                // decides commit or rollback from the returned result.
                loReturn.OperationException = new SerializableException(ex);
            }
            return loReturn;
        }

        /// <summary>
        /// Inserir a conexão entre linhas
        /// </summary>
        private static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pLineConnectionValues)
        {
            OperationResult loReturn = null;

            try
            {
                loReturn = new OperationResult();
                // Insert validation requires all eleven fields listed in ValidateInsert. If any is
                // missing, no insert is attempted.
                ValidateInsert(pLineConnectionValues, loReturn);

                if (!loReturn.IsValid)
                    return loReturn;


                // Unlike the update path, the data-layer insert also receives the connection info,
                // together with the shared transaction.
                loReturn.ChildOperationResults.Add(LineConnectionDo.Insert(pLineConnectionValues, pTransaction, pConnInfo));

                // a conexão das linhas foi inserida com sucesso
                if (loReturn.IsValid)
                {
                    // The data layer's return object, converted to decimal (0 when it is null),
                    // becomes this result's return object and reaches the caller through
                    // SaveRegister.
                    loReturn.ReturnObject = Convert.ToDecimal(loReturn.ChildOperationResults[loReturn.ChildOperationResults.Count - 1].ReturnObject);
                    loReturn.AddOperationMessage("InsertSucessfulyFare");
                }
                
            }
            catch (Exception ex)
            {
                // No rollback happens here. Rollback is left to SaveRegister, which owns the
                // transaction.
                loReturn.OperationException = new SerializableException(ex);
            }
            return loReturn;
        }

        /// <summary>
        /// Retorna Lista de Seções Iniciais da Relação de uma Linha de Origem uma Linha de Destino 
        /// </summary>
        public static OperationResult ListOrig(ConnectionInfo pConnInfo, DataFieldCollection pLineConnection)
        {
            DataBase ldDb;
            SelectCommand loCmd;
            // Parameters are gathered alongside the query text, so each placeholder appended below
            // has a field with the same name to bind.
            FieldList loParams = new FieldList();
            string lsQuery;

            OperationResult loReturn = new OperationResult();
            try
            {
                // Conexão com base de dados (Banco de dados).
                ldDb = Instance.CreateDatabase(pConnInfo);
                // Every appended clause starts with AND, so this base text has to end inside a
                // WHERE condition for the final SQL to be valid.
                lsQuery = LineConnectionQd.qLineConnectionOrigList;

                if (pLineConnection.ContainsKey(TransportProvidersTd._TP_ID))
                {
                    // The text after ">>" is the placeholder name, and it matches the name given
                    // to loParams.Add. For example, a collection holding only a provider id adds
                    // one clause and one parameter, while provider, line and section ids add three
                    // of each.
                    lsQuery += " AND " + TransportProvidersTd.TableAlias + "." + TransportProvidersTd._TP_ID.Name + " = >>" + TransportProvidersTd._TP_ID.Name;
                    // The filter value is converted to decimal before binding. Keys that are
                    // absent add neither clause nor parameter, so leaving a key out widens the
                    // result set.
                    loParams.Add(TransportProvidersTd._TP_ID.Name, pLineConnection[TransportProvidersTd._TP_ID].DBToDecimal());
                }
                

                if (pLineConnection.ContainsKey(LineSectionsTd._LD_ID))
                {
                    lsQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LD_ID.Name + " = >>" + LineSectionsTd._LD_ID.Name;
                    loParams.Add(LineSectionsTd._LD_ID.Name, pLineConnection[LineSectionsTd._LD_ID].DBToDecimal());
                }

                if (pLineConnection.ContainsKey(LineSectionsTd._LS_ID))
                {
                    lsQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LS_ID.Name + " = >>" + LineSectionsTd._LS_ID.Name;
                    loParams.Add(LineSectionsTd._LS_ID.Name, pLineConnection[LineSectionsTd._LS_ID].DBToDecimal());
                }

                // The status values are written into the SQL as quoted literals, not parameters.
                // These column names are not prefixed with an alias, so they must be unambiguous
                // in the base query.
                lsQuery += " AND " + LineSectionsTd._LS_STATUS.Name + " = '" + RegStatus.Active + "'";
                lsQuery += " AND " + LineConnectionTd._LCO_STATUS.Name + " = '" + RegStatus.Active + "'";

                loCmd = new SelectCommand(lsQuery);
                // The parameters are attached only after all clauses are appended, so the field
                // list matches the final query text.
                loCmd.Fields.AddRange(loParams);

                // Recupera os dados
                loReturn.ReturnObject = loCmd.ReturnData(ldDb);
            }
            catch (Exception ex)
            {
                loReturn.OperationException = new SerializableException(ex);
            }
            return loReturn;

        }

        /// <summary>
        /// Retorna Lista de Seções Finais da Relação de uma Linha de Origem uma Linha de Destino 
        /// </summary>
        public static OperationResult ListDest(ConnectionInfo pConnInfo, DataFieldCollection pLineConnection, DataFieldCollection pLineSectionEdit)
        {
            DataBase ldDb;
            SelectCommand loCmd;
            FieldList loParams = new FieldList();
            string lsQuery;

            OperationResult loReturn = new OperationResult();
            try
            {
                // Conexão com base de dados (Banco de dados).
                ldDb = Instance.CreateDatabase(pConnInfo);
                // This method uses its own base query and, unlike ListOrig, takes a second
                // collection describing the section being edited.
                lsQuery = LineConnectionQd.qLineConnectionDestList;

                if (pLineConnection.ContainsKey(TransportProvidersTd._TP_ID))
                {
                    lsQuery += " AND " + TransportProvidersTd.TableAlias + "." + TransportProvidersTd._TP_ID.Name + " = >>" + TransportProvidersTd._TP_ID.Name;
                    loParams.Add(TransportProvidersTd._TP_ID.Name, pLineConnection[TransportProvidersTd._TP_ID].DBToDecimal());
                }
                

                if (pLineConnection.ContainsKey(LineSectionsTd._LD_ID))
                {
                    lsQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LD_ID.Name + " = >>" + LineSectionsTd._LD_ID.Name;
                    loParams.Add(LineSectionsTd._LD_ID.Name, pLineConnection[LineSectionsTd._LD_ID].DBToDecimal());
                }



                // These two parameters are added only when both keys are present, and no clause is
                // appended for them here. They take effect only if placeholders with these names
                // appear in the base query text.
                if ((pLineConnection.ContainsKey(LineConnectionTd._LCO_LDIDORIG))
                    && (pLineConnection.ContainsKey(LineConnectionTd._LCO_STATIONIDORIG)))
                {

                    loParams.Add(LineConnectionTd._LCO_LDIDORIG.Name, pLineConnection[LineConnectionTd._LCO_LDIDORIG].DBToDecimal());

                    loParams.Add(LineConnectionTd._LCO_STATIONIDORIG.Name, pLineConnection[LineConnectionTd._LCO_STATIONIDORIG].DBToDecimal());
                }

               

                // These filters exclude the line and section being edited, using not-equal, so the
                // section under edit is left out of the destination list. The line parameter has an
                // edit suffix so it stays apart from the equal filter above.
                if (pLineSectionEdit.ContainsKey(LineSectionsTd._LD_ID))
                {
                    lsQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LD_ID.Name + " <> >>" + LineSectionsTd._LD_ID.Name + "_EDIT";
                    loParams.Add(LineSectionsTd._LD_ID.Name + "_EDIT", pLineSectionEdit[LineSectionsTd._LD_ID].DBToDecimal());
                }
                // The section-id parameter can keep its plain name because this method never
                // filters on pLineConnection's section id, so there is no name clash.
                if (pLineSectionEdit.ContainsKey(LineSectionsTd._LS_ID))
                {
                    lsQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LS_ID.Name + " <> >>" + LineSectionsTd._LS_ID.Name;
                    loParams.Add(LineSectionsTd._LS_ID.Name, pLineSectionEdit[LineSectionsTd._LS_ID].DBToDecimal());
                }

                // Only the section status is filtered here. Unlike the other list methods, no
                // connection-status condition is appended.
                lsQuery += " AND " + LineSectionsTd._LS_STATUS.Name + " = '" + RegStatus.Active + "'";

                loCmd = new SelectCommand(lsQuery);
                loCmd.Fields.AddRange(loParams);

                // Recupera os dados
                loReturn.ReturnObject = loCmd.ReturnData(ldDb);
            }
            catch (Exception ex)
            {
                loReturn.OperationException = new SerializableException(ex);
            }
            return loReturn;

        }


        /// <summary>
        /// Applies the same provider, line and section filters and active-status conditions as
        /// ListOrig, but starts from a separate base query.
        /// </summary>
        public static OperationResult ListOrigFareList(ConnectionInfo pConnInfo, DataFieldCollection pLineConnection)
        {
            DataBase ldDb;
            SelectCommand loCmd;
            FieldList loParams = new FieldList();
            string lsQuery;

            OperationResult loReturn = new OperationResult();
            try
            {
                // Conexão com base de dados (Banco de dados).
                ldDb = Instance.CreateDatabase(pConnInfo);
                // Only the base query differs from ListOrig. The appended clauses and parameter
                // names are the same.
                lsQuery = LineConnectionQd.qLineConnectionOrigFareList;

                if (pLineConnection.ContainsKey(TransportProvidersTd._TP_ID))
                {
                    lsQuery += " AND " + TransportProvidersTd.TableAlias + "." + TransportProvidersTd._TP_ID.Name + " = >>" + TransportProvidersTd._TP_ID.Name;
                    loParams.Add(TransportProvidersTd._TP_ID.Name, pLineConnection[TransportProvidersTd._TP_ID].DBToDecimal());
                }
                

                if (pLineConnection.ContainsKey(LineSectionsTd._LD_ID))
                {
                    lsQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LD_ID.Name + " = >>" + LineSectionsTd._LD_ID.Name;
                    loParams.Add(LineSectionsTd._LD_ID.Name, pLineConnection[LineSectionsTd._LD_ID].DBToDecimal());
                }

                if (pLineConnection.ContainsKey(LineSectionsTd._LS_ID))
                {
                    lsQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LS_ID.Name + " = >>" + LineSectionsTd._LS_ID.Name;
                    loParams.Add(LineSectionsTd._LS_ID.Name, pLineConnection[LineSectionsTd._LS_ID].DBToDecimal());
                }

                // The section status is unqualified here too, so the base query must expose a
                // single column with that name.
                lsQuery += " AND " + LineSectionsTd._LS_STATUS.Name + " = '" + RegStatus.Active + "'";
                lsQuery += " AND " + LineConnectionTd._LCO_STATUS.Name + " = '" + RegStatus.Active + "'";

                loCmd = new SelectCommand(lsQuery);
                loCmd.Fields.AddRange(loParams);

                // Recupera os dados
                loReturn.ReturnObject = loCmd.ReturnData(ldDb);
            }
            catch (Exception ex)
            {
                loReturn.OperationException = new SerializableException(ex);
            }
            return loReturn;

        }

        /// <summary>
        /// Follows the same pattern as ListOrigFareList with its own base query. Unlike ListDest,
        /// it filters the section id by equality, adds a connection-status condition and takes no
        /// collection for a section under edit.
        /// </summary>
        public static OperationResult ListDestFareList(ConnectionInfo pConnInfo, DataFieldCollection pLineConnection)
        {
            DataBase ldDb;
            SelectCommand loCmd;
            FieldList loParams = new FieldList();
            string lsQuery;

            OperationResult loReturn = new OperationResult();
            try
            {
                // Conexão com base de dados (Banco de dados).
                ldDb = Instance.CreateDatabase(pConnInfo);
                lsQuery = LineConnectionQd.qLineConnectionDestFareList;

                if (pLineConnection.ContainsKey(TransportProvidersTd._TP_ID))
                {
                    lsQuery += " AND " + TransportProvidersTd.TableAlias + "." + TransportProvidersTd._TP_ID.Name + " = >>" + TransportProvidersTd._TP_ID.Name;
                    loParams.Add(TransportProvidersTd._TP_ID.Name, pLineConnection[TransportProvidersTd._TP_ID].DBToDecimal());
                }
                

                if (pLineConnection.ContainsKey(LineSectionsTd._LD_ID))
                {
                    lsQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LD_ID.Name + " = >>" + LineSectionsTd._LD_ID.Name;
                    loParams.Add(LineSectionsTd._LD_ID.Name, pLineConnection[LineSectionsTd._LD_ID].DBToDecimal());
                }

                if (pLineConnection.ContainsKey(LineSectionsTd._LS_ID))
                {
                    lsQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LS_ID.Name + " = >>" + LineSectionsTd._LS_ID.Name;
                    loParams.Add(LineSectionsTd._LS_ID.Name, pLineConnection[LineSectionsTd._LS_ID].DBToDecimal());
                }


                lsQuery += " AND " + LineSectionsTd._LS_STATUS.Name + " = '" + RegStatus.Active + "'";
                lsQuery += " AND " + LineConnectionTd._LCO_STATUS.Name + " = '" + RegStatus.Active + "'";

                loCmd = new SelectCommand(lsQuery);
                loCmd.Fields.AddRange(loParams);

                // Recupera os dados
                loReturn.ReturnObject = loCmd.ReturnData(ldDb);
            }
            catch (Exception ex)
            {
                loReturn.OperationException = new SerializableException(ex);
            }
            return loReturn;

        }

        /// <summary>
        /// Combines an origin filter collection and a destination filter collection. Each key found
        /// in either collection adds a clause against a fixed alias and a parameter named with an
        /// _ORIG or _DEST suffix.
        /// </summary>
        public static OperationResult ListFareList(ConnectionInfo pConnInfo, DataFieldCollection pLineConnectionOrig, DataFieldCollection pLineConnectionDest)
        {
            DataBase ldDb;
            SelectCommand loCmd;
            FieldList loParams = new FieldList();
            string lsQuery;

            OperationResult loReturn = new OperationResult();
            try
            {
                // Conexão com base de dados (Banco de dados).
                ldDb = Instance.CreateDatabase(pConnInfo);
                lsQuery = LineConnectionQd.qLineConnectionFareList;

                if (pLineConnectionOrig.ContainsKey(TransportProvidersTd._TP_ID))
                {
                    // The aliases TP_ORIG, LS_ORIG, TP_DEST and LS_DEST are written literally, so
                    // they must match those in the base query text.
                    lsQuery += " AND TP_ORIG." + TransportProvidersTd._TP_ID.Name + " = >>" + TransportProvidersTd._TP_ID.Name + "_ORIG";
                    // The suffix keeps the two sides apart. When both collections hold a provider
                    // id, the parameters become the provider id name plus "_ORIG" and the same
                    // name plus "_DEST", each with its own value.
                    loParams.Add(TransportProvidersTd._TP_ID.Name + "_ORIG", pLineConnectionOrig[TransportProvidersTd._TP_ID].DBToDecimal());
                }

                if (pLineConnectionOrig.ContainsKey(LineSectionsTd._LD_ID))
                {
                    lsQuery += " AND LS_ORIG." + LineSectionsTd._LD_ID.Name + " = >>" + LineSectionsTd._LD_ID.Name + "_ORIG";
                    loParams.Add(LineSectionsTd._LD_ID.Name + "_ORIG", pLineConnectionOrig[LineSectionsTd._LD_ID].DBToDecimal());
                }

                if (pLineConnectionOrig.ContainsKey(LineSectionsTd._LS_ID))
                {
                    lsQuery += " AND LS_ORIG." + LineSectionsTd._LS_ID.Name + " = >>" + LineSectionsTd._LS_ID.Name + "_ORIG";
                    loParams.Add(LineSectionsTd._LS_ID.Name + "_ORIG", pLineConnectionOrig[LineSectionsTd._LS_ID].DBToDecimal());
                }

                // The destination filters mirror the origin ones. If either collection is empty,
                // only the other side and the status conditions restrict the rows.
                if (pLineConnectionDest.ContainsKey(TransportProvidersTd._TP_ID))
                {
                    lsQuery += " AND TP_DEST." + TransportProvidersTd._TP_ID.Name + " = >>" + TransportProvidersTd._TP_ID.Name + "_DEST";
                    loParams.Add(TransportProvidersTd._TP_ID.Name + "_DEST", pLineConnectionDest[TransportProvidersTd._TP_ID].DBToDecimal());
                }

                if (pLineConnectionDest.ContainsKey(LineSectionsTd._LD_ID))
                {
                    lsQuery += " AND LS_DEST." + LineSectionsTd._LD_ID.Name + " = >>" + LineSectionsTd._LD_ID.Name + "_DEST";
                    loParams.Add(LineSectionsTd._LD_ID.Name + "_DEST", pLineConnectionDest[LineSectionsTd._LD_ID].DBToDecimal());
                }

                if (pLineConnectionDest.ContainsKey(LineSectionsTd._LS_ID))
                {
                    lsQuery += " AND LS_DEST." + LineSectionsTd._LS_ID.Name + " = >>" + LineSectionsTd._LS_ID.Name + "_DEST";
                    loParams.Add(LineSectionsTd._LS_ID.Name + "_DEST", pLineConnectionDest[LineSectionsTd._LS_ID].DBToDecimal());
                }
               
                // The base query joins LINESECTIONS twice, so the section status is the origin's
                // (LS_ORIG); the connection status is unambiguous.
                lsQuery += " AND LS_ORIG." + LineSectionsTd._LS_STATUS.Name + " = '" + RegStatus.Active + "'";
                // The connection status needs no alias, because the connection table appears once
                // in the base query even though the section table is joined twice.
                lsQuery += " AND " + LineConnectionTd._LCO_STATUS.Name + " = '" + RegStatus.Active + "'";

                loCmd = new SelectCommand(lsQuery);
                loCmd.Fields.AddRange(loParams);

                // Recupera os dados
                loReturn.ReturnObject = loCmd.ReturnData(ldDb);
            }
            catch (Exception ex)
            {
                loReturn.OperationException = new SerializableException(ex);
            }
            return loReturn;

        }
    }


}
