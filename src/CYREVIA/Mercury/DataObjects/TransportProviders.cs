/*
 * Reads transport providers for lists, combo boxes and a paged search. Each method builds a
 * SelectCommand from one of three sources: a fixed SQL string, query-dictionary text, or SQL
 * assembled in place. It runs that command against a database created from the given connection
 * info. The methods share no state, and each returns an OperationResult whose ReturnObject holds
 * the data, or whose OperationException holds any exception caught while building or running the
 * query.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class TransportProviders
    {
        #region Methods

        /// <summary>
        /// Lists active providers (TP_STATUS 'A') that have no profile, where an EPRF_ID that is
        /// null, zero or negative all count as no profile. Rows come back sorted by description in
        /// descending order.
        /// </summary>
        public static OperationResult ListTranspProviderWithoutProfile(ConnectionInfo pConnectionInfo)
        {
            OperationResult vResult = new OperationResult();
            try
            {
                SelectCommand vSelectCommand = new SelectCommand("SELECT TP_ID, TP_DESC FROM TRANSPORTPROVIDERS WHERE TP_STATUS = 'A' AND (EPRF_ID IS NULL OR EPRF_ID <= 0) ORDER BY TP_DESC DESC");
                vResult.ReturnObject = vSelectCommand.ReturnData(Instance.CreateDatabase(pConnectionInfo));
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Lists active providers bound to one profile. The id is written into the SQL as its
        /// decimal text, so profile 7 gives EPRF_ID = 7.
        /// </summary>
        public static OperationResult ListTranspProviderWithProfile(ConnectionInfo pConnectionInfo, int pIdProfile)
        {
            OperationResult vResult = new OperationResult();
            try
            {
                SelectCommand vSelectCommand = new SelectCommand("SELECT TP_ID, TP_DESC FROM TRANSPORTPROVIDERS WHERE TP_STATUS = 'A' AND EPRF_ID = "+ pIdProfile.ToString());
                vResult.ReturnObject = vSelectCommand.ReturnData(Instance.CreateDatabase(pConnectionInfo));
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Método que retorna a lista de empresas que possuem regra de cartão nominativo com status ativo (tempo de tolerância)
        /// </summary>
        /// <param name="pConnectionInfo"> Informações de conexão </param>
        public static OperationResult ListNameOnCardActive(ConnectionInfo pConnectionInfo)
        {
            OperationResult vResult = new OperationResult();
            try
            {
                SelectCommand vSelectCommand = new SelectCommand(TransportProvidersQd.qPopulateComboAllNameOnCardActive);
                vResult.ReturnObject = vSelectCommand.ReturnData(Instance.CreateDatabase(pConnectionInfo));
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }
        #endregion

        /// <summary>
        /// Loads the default combo list from TransportProvidersQd.qLoadCombo. The overload taking a
        /// DataField lets the caller choose the description column instead.
        /// </summary>
        public static OperationResult LoadCombo(ConnectionInfo pConnInfo)
        {
            DataBase vDataBase = null;
            SelectCommand vSelectCommand = null;
            OperationResult vResult = new OperationResult();

            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);
                vSelectCommand = new SelectCommand(TransportProvidersQd.qLoadCombo);
                vResult.ReturnObject = vSelectCommand.ReturnData(vDataBase);
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }

            return vResult;
        }

        /// <summary>
        /// Fills every {PARAMETERS} placeholder of the trip combo query with pFilters exactly as
        /// given, so the caller must pass text that is valid SQL at that spot. An empty string just
        /// removes the placeholder.
        /// </summary>
        public static OperationResult LoadComboTripList(ConnectionInfo pConnInfo, string pFilters)
        {
            DataBase vDataBase = null;
            SelectCommand vSelectCommand = null;
            OperationResult vResult = new OperationResult();

            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);
                vSelectCommand = new SelectCommand(TransportProvidersQd.qLoadComboTrip.Replace("{PARAMETERS}",pFilters));
                vResult.ReturnObject = vSelectCommand.ReturnData(vDataBase);
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }

            return vResult;
        }

        public static OperationResult LoadComboIntegration(ConnectionInfo pConnInfo)
        {
            DataBase vDataBase = null;
            SelectCommand vSelectCommand = null;
            OperationResult vResult = new OperationResult();

            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);
                vSelectCommand = new SelectCommand(TransportProvidersQd.qLoadComboIntegration);
                vResult.ReturnObject = vSelectCommand.ReturnData(vDataBase);
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }

            return vResult;
        }

        /// <summary>
        /// Picks the description column at run time: String.Format puts the DataField name into the
        /// {0} slot of qLoadComboDynamicDescription, so a field named TP_DESC makes the combo show
        /// TP_DESC.
        /// </summary>
        public static OperationResult LoadCombo(ConnectionInfo pConnInfo, DataField pDFDescription)
        {
            DataBase vDataBase = null;
            SelectCommand vSelectCommand = null;
            OperationResult vResult = new OperationResult();

            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);
                // A null pDFDescription throws when Name is read, and that exception is returned
                // in OperationException.
                vSelectCommand = new SelectCommand(String.Format(TransportProvidersQd.qLoadComboDynamicDescription, pDFDescription.Name));

                vResult.ReturnObject = vSelectCommand.ReturnData(vDataBase);
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }

            return vResult;
        }

        /// <summary>
        /// Returns the provider-to-line-section rows from a dictionary query that takes no
        /// parameters.
        /// </summary>
        public static OperationResult ListTranspProviderXLineSection(ConnectionInfo pConnectionInfo)
        {
            OperationResult vResult = new OperationResult();
            try
            {
                SelectCommand vSelectCommand = new SelectCommand(TransportProvidersQd.qTransportProvidersXLineSections);
                vResult.ReturnObject = vSelectCommand.ReturnData(Instance.CreateDatabase(pConnectionInfo));
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Runs a paged search on the providers table with three optional filters and returns page
        /// pPage of pRowCount rows, ordered by description ascending. Columns are aliased ID,
        /// DESCRIPTION and STATUS for the caller.
        /// </summary>
        public static OperationResult Search(int pId, string pDescription, string pStatus, int pPage, int pRowCount,  ConnectionInfo pConnInfo)
        {
            string vSql;
            DataBase vDataBase;
            SelectCommand vSelectCommand;
            FieldList vFieldList = new FieldList();
            OperationResult vResultOperation = new OperationResult();

            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);
                // The always-true WHERE 1 = 1 lets every optional filter below begin with AND,
                // whether or not an earlier one was added.
                vSql = "SELECT " + TransportProvidersTd._TP_ID.Name + " AS ID," +
                                                    TransportProvidersTd._TP_DESC.Name + " AS DESCRIPTION," +
                                                    TransportProvidersTd._TP_STATUS + " AS STATUS " +
                        "  FROM " + TransportProvidersTd.TableName +
                        " WHERE 1 = 1";

                // Only a positive id filters the rows; 0 or a negative value means any id. The id
                // is written into the SQL text rather than the field list.
                if (pId > 0)
                    vSql += " AND " + TransportProvidersTd._TP_ID.Name + " = " + pId;
                // Description is matched as a substring: "bus" is bound as %bus% to the >>TP_DESC
                // token, which pairs with the field of the same name added just below.
                if (pDescription != string.Empty)
                {
                    vSql += " AND " + TransportProvidersTd._TP_DESC.Name + " LIKE >>" + TransportProvidersTd._TP_DESC.Name;
                    vFieldList.Add(TransportProvidersTd._TP_DESC.Name, "%" + pDescription + "%");
                }
                // Status is bound as a parameter for an exact match; an empty string skips this
                // filter.
                if (pStatus != string.Empty)
                {
                    vSql += " AND " + TransportProvidersTd._TP_STATUS + " = >>" + TransportProvidersTd._TP_STATUS.Name;
                    vFieldList.Add(TransportProvidersTd._TP_STATUS.Name, pStatus);
                }

                vSql += " ORDER BY " + TransportProvidersTd._TP_DESC.Name + " ASC";

                vSelectCommand = new SelectCommand(vSql);
                // Fields are added once the SQL is final, so every >> token in the text has its
                // value. A skipped filter adds neither a token nor a field.
                vSelectCommand.Fields.AddRange(vFieldList);

                vResultOperation.ReturnObject = vSelectCommand.ReturnData(vDataBase, pPage, pRowCount);
            }
            catch (Exception vEx)
            {
                vResultOperation.OperationException = new SerializableException(vEx);
            }

            return vResultOperation;
        }
    }
}
