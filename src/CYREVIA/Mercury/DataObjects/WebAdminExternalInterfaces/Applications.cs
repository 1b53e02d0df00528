/*
 * Static data access for application records and their lookup lists, used by the web admin layer.
 * Most methods open a database from the ConnectionInfo through Instance.CreateDatabase and build a
 * SelectCommand or SqlQuery from query text in the query dictionaries, often with an ORDER BY
 * added on the end. They then return the rows or scalar in an OperationResult, and a caught
 * exception goes into OperationException instead of being thrown. The List* wrappers hand their
 * work to the matching *Do classes. Save runs the optional insert, the child tables, the sale rule
 * and the final application update in one transaction. UpdateRandomFinger can join a caller's
 * transaction. The class holds no fields, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using DataBase = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable()]
    public static class Applications
    {
        /// <summary>
        /// Returns the application rows for a combo. qLoadCombo holds a {0} placeholder that
        /// receives the display column expression. With pConcatIssuerCodeDescription the display
        /// text joins issuer, application id and short description and the rows sort by issuer then
        /// application; otherwise it is the short description alone, sorted by that.
        /// </summary>
        public static OperationResult LoadCombo(ConnectionInfo pConnInfo, bool pConcatIssuerCodeDescription)
        {
            DataBase.DataBase lDataBase;
            SelectCommand lSelSC;
            string lQuery, lDescription = string.Empty, lDescription2 = string.Empty, lConector;
            var lReturn = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lQuery = ApplicationsQd.qLoadCombo;
                // Oracle joins strings with || and SQL Server with +, so the concatenation below
                // is written with the operator of the connected database.
                lConector = lDataBase.DataBaseType == DataBaseType.Oracle ? " || " : " + ";

                if (pConcatIssuerCodeDescription)
                {
                    // The concatenation keeps the short-description column name through the AS
                    // alias, so consumers read the same column in both modes. For example, on
                    // Oracle issuer 3, application 12 and "Card" display as "3 - 12 - Card".
                    lDescription = ApplicationTd._ISS_ID.Name + lConector + "' - '" + lConector + ApplicationTd._APP_ID.Name + lConector + "' - '" + lConector + ApplicationTd._APP_DESCSHORT.Name + " AS " + ApplicationTd._APP_DESCSHORT.Name;
                    lDescription2 = " ORDER BY " + ApplicationTd._ISS_ID.Name + "," + ApplicationTd._APP_ID.Name + " ASC";
                }
                else
                {
                    lDescription = ApplicationTd._APP_DESCSHORT.Name + " AS " + ApplicationTd._APP_DESCSHORT.Name;
                    lDescription2 = " ORDER BY " + ApplicationTd._APP_DESCSHORT.Name + " ASC";
                }

                // The ORDER BY is appended after string.Format, so only the select expression goes
                // into the placeholder. The sort text sits outside the format string.
                lQuery = string.Format(lQuery, lDescription) + lDescription2;
                lSelSC = new SelectCommand(lQuery);
                lReturn.ReturnObject = lSelSC.ReturnData(lDataBase);
            }
            catch (Exception lException)
            {
                // Failures are not rethrown; callers must check OperationException on the returned
                // result.
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        /// <summary>
        /// Looks up a single value for one application id through qGetIssuer. ReturnScalar gives
        /// one value, not a table, so ReturnObject holds that value rather than rows.
        /// </summary>
        public static OperationResult GetIssuer(ConnectionInfo pConnInfo, decimal pAppId)
        {
            DataBase.DataBase lDataBase;
            SelectCommand lSelSC;
            FieldList lFieldList = new FieldList();

            OperationResult lReturn = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lSelSC = new SelectCommand(ApplicationsQd.qGetIssuer);
                // The filter is registered under the application id column name, which the
                // qGetIssuer text must use as its parameter.
                lSelSC.Fields.Add(ApplicationTd._APP_ID.Name, pAppId);

                lReturn.ReturnObject = lSelSC.ReturnScalar(lDataBase);
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        /// <summary>
        /// Lists application functions for a combo, filtered by pValues and sorted by description.
        /// The lookup methods below follow the same steps: open the database, load the dictionary
        /// query, add the filters and append a sort.
        /// </summary>
        public static OperationResult GetAppFunctions(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            DataBase.DataBase lDataBase;
            SqlQuery lQuery;

            var lReturn = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lQuery = new SqlQuery(lDataBase, ApplicationFunctionQd.qLoadCombo);
                // The collection's fields are handed to the query as its filters before the ORDER
                // BY goes on the end of the text.
                lQuery.AddParameter(pValues);

                // The sort is plain text added to whatever Query holds at this point, so it must
                // stay the last step before execution.
                lQuery.Query = lQuery.Query + " ORDER BY " + ApplicationFunctionTd._AF_DESC.Name + " ASC";

                lReturn.ReturnObject = lQuery.ExecuteDataTable();
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        /// <summary>
        /// Lists application sections for a combo, filtered by pValues.
        /// </summary>
        public static OperationResult GetAppSections(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            DataBase.DataBase lDataBase;
            SqlQuery lQuery;

            var lReturn = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lQuery = new SqlQuery(lDataBase, ApplicationSectionQd.qLoadCombo);
                lQuery.AddParameter(pValues);

                // Sorting uses two keys from two table definitions: the section description first,
                // then the section function's long description within each section.
                lQuery.Query = lQuery.Query + " ORDER BY " + CYREVIA.Mercury.DataObjects.TableDefinitions.ApplicationSectionTd._AS_DESCRIPTION.Name + " ASC, " + CYREVIA.Mercury.DataObjects.TableDefinitions.ApplicationSectionFunctionTd._ASF_LONGDESC.Name + " ASC";

                lReturn.ReturnObject = lQuery.ExecuteDataTable();
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        /// <summary>
        /// Lists statistical families filtered by pValues, sorted by family description.
        /// </summary>
        public static OperationResult GetAppStatisticalFamilies(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            DataBase.DataBase lDataBase;
            SqlQuery lQuery;

            var lReturn = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lQuery = new SqlQuery(lDataBase, StatisticalFamiliesQd.qLoadCombo);
                lQuery.AddParameter(pValues);

                lQuery.Query = lQuery.Query + " ORDER BY " + StatisticalFamiliesTd._SF_DESC.Name + " ASC";

                lReturn.ReturnObject = lQuery.ExecuteDataTable();
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        /// <summary>
        /// Lists application groups from SamAppGroupsQd filtered by pValues, sorted by their
        /// description.
        /// </summary>
        public static OperationResult GetAppSamGroups(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            DataBase.DataBase lDataBase;
            SqlQuery lQuery;

            var lReturn = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lQuery = new SqlQuery(lDataBase, SamAppGroupsQd.qLoadCombo);
                lQuery.AddParameter(pValues);

                lQuery.Query = lQuery.Query + " ORDER BY " + SamAppGroupsTd._SAG_DESC.Name + " ASC";

                lReturn.ReturnObject = lQuery.ExecuteDataTable();
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        /// <summary>
        /// Lists key types filtered by pValues, sorted by key type description.
        /// </summary>
        public static OperationResult GetKeyTypes(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            DataBase.DataBase lDataBase;
            SqlQuery lQuery;

            var lReturn = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lQuery = new SqlQuery(lDataBase, KeyTypesQd.qLoadCombo);
                lQuery.AddParameter(pValues);

                lQuery.Query = lQuery.Query + " ORDER BY " + KeyTypesTd._KT_DESC.Name + " ASC";

                lReturn.ReturnObject = lQuery.ExecuteDataTable();
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        /// <summary>
        /// Lists validator displays filtered by pValues, sorted by their description.
        /// </summary>
        public static OperationResult GetValidatorDisplays(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            DataBase.DataBase lDataBase;
            SqlQuery lQuery;

            var lReturn = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lQuery = new SqlQuery(lDataBase, ValidatorDisplaysMTQd.qLoadCombo);
                lQuery.AddParameter(pValues);

                lQuery.Query = lQuery.Query + " ORDER BY " + ValidatorDisplaysMTTd._VDM_DESC.Name + " ASC";

                lReturn.ReturnObject = lQuery.ExecuteDataTable();
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        /// <summary>
        /// Lists validator conditions with no filter parameters, so every row the query text
        /// selects is returned.
        /// </summary>
        public static OperationResult GetValidatorConditions(ConnectionInfo pConnInfo)
        {
            DataBase.DataBase lDataBase;
            SqlQuery lQuery;

            var lReturn = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lQuery = new SqlQuery(lDataBase, ValidatorConditionsQd.qValidatorCond);

                // The sort column is written with the table alias in front, alias.column, so it
                // points at the condition table's description column in this query.
                lQuery.Query = lQuery.Query + " ORDER BY " + ValidatorConditionsTd.TableAlias + "." + ValidatorConditionsTd._VC_DESC.Name + " ASC";

                lReturn.ReturnObject = lQuery.ExecuteDataTable();
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        /// <summary>
        /// Lists validator actions with no filters, sorted by the action description qualified by
        /// its table alias.
        /// </summary>
        public static OperationResult GetValidatorActions(ConnectionInfo pConnInfo)
        {
            DataBase.DataBase lDataBase;
            SqlQuery lQuery;

            var lReturn = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lQuery = new SqlQuery(lDataBase, ValidatorActionsQd.qValidatorAction);

                lQuery.Query = lQuery.Query + " ORDER BY " + ValidatorActionsTd.TableAlias + "." + ValidatorActionsTd._VA_DESC.Name + " ASC";

                lReturn.ReturnObject = lQuery.ExecuteDataTable();
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        /// <summary>
        /// Lists validator states with no filter and no ORDER BY, so the row order is whatever
        /// qValidatorStates itself produces.
        /// </summary>
        public static OperationResult GetValidatorStates(ConnectionInfo pConnInfo)
        {
            DataBase.DataBase lDataBase;
            SqlQuery lQuery;

            var lReturn = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lQuery = new SqlQuery(lDataBase, ValidatorStatesQd.qValidatorStates);

                lReturn.ReturnObject = lQuery.ExecuteDataTable();
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        /// <summary>
        /// Returns the rows of LineConnectionQd.qLine, unfiltered and in the order the query text
        /// gives.
        /// </summary>
        public static OperationResult GetLineExceptions(ConnectionInfo pConnInfo)
        {
            DataBase.DataBase lDataBase;
            SqlQuery lQuery;

            var lReturn = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lQuery = new SqlQuery(lDataBase, LineConnectionQd.qLine);

                lReturn.ReturnObject = lQuery.ExecuteDataTable();
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        /// <summary>
        /// Paged listing, delegated as is to ApplicationsDo.GetApplications with the page number
        /// and page size.
        /// </summary>
        public static OperationResult ListApplications(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            var lReturn = new OperationResult();
            lReturn = ApplicationsDo.GetApplications(pConnInfo, pValues, pPage, pRowCount);
            return lReturn;
        }

        /// <summary>
        /// Lists the applications of one issuer for selection lists, returning APP_ID and a
        /// combined APP_DESC column sorted by short description.
        /// </summary>
        public static OperationResult ListApplications(ConnectionInfo pConnInfo, int pIssID)
        {
            SqlQuery lQuery;
            var lReturn = new OperationResult();
            try
            {

                // The issuer id is put into the SQL text as a number, and only rows whose AF_ID is
                // in the fixed set in the query are kept. APP_DESC joins issuer id, application
                // id, short description and issuer short description with " | ", for example "3 |
                // 12 | Card | Bank". The text uses || for concatenation, unlike LoadCombo, which
                // picks the operator by database type.
                lQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), "SELECT APP.APP_ID,\r\n                                                                                   APP.ISS_ID||' | '||APP.APP_ID||' | '||APP.APP_DESCSHORT||' | '||ISS.ISS_DESCSHORT AS APP_DESC\r\n                                                                              FROM APPLICATIONS APP\r\n                                                                             INNER JOIN ISSUERS ISS\r\n                                                                                ON ( ISS.ISS_ID = APP.ISS_ID )\r\n                                                                             WHERE ( APP.ISS_ID = " + pIssID + " )  AND ( APP.AF_ID IN (28, 29, 30, 31) )  ORDER BY APP.APP_DESCSHORT");

                lReturn.ReturnObject = lQuery.ExecuteDataTable();

            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        /// <summary>
        /// Unpaged listing, delegated to ApplicationsDo.GetApplications.
        /// </summary>
        public static OperationResult ListApplications(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            var lReturn = new OperationResult();
            lReturn = ApplicationsDo.GetApplications(pConnInfo, pValues);
            return lReturn;
        }

        /// <summary>
        /// Lists the validator conditions linked to applications through
        /// ApplicationXValidatorConditionsDo; the same rows Save deletes and reinserts.
        /// </summary>
        public static OperationResult ListAppXValidationCondition(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            var lReturn = new OperationResult();
            lReturn = ApplicationXValidatorConditionsDo.List(pConnInfo, pValues);
            return lReturn;
        }

        /// <summary>
        /// Lists application validator actions through AppsXValidatorActionsDo.
        /// </summary>
        public static OperationResult ListAppXValidatorAction(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            var lReturn = new OperationResult();
            lReturn = AppsXValidatorActionsDo.List(pConnInfo, pValues);
            return lReturn;
        }

        /// <summary>
        /// Lists validator states per application through ValidatorStatesXAppsDo.
        /// </summary>
        public static OperationResult ListValidatorStatesXApps(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            var lReturn = new OperationResult();
            lReturn = ValidatorStatesXAppsDo.List(pConnInfo, pValues);
            return lReturn;
        }

        /// <summary>
        /// Lists transport providers per application through TransportProvidersXAppsDo.
        /// </summary>
        public static OperationResult ListTransportProvidersXApps(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            var lReturn = new OperationResult();
            lReturn = TransportProvidersXAppsDo.List(pConnInfo, pValues);
            return lReturn;
        }

        /// <summary>
        /// Lists the application-to-line rows through ApplicationXLineMTDo, the same table Save
        /// fills from pValuesLineException.
        /// </summary>
        public static OperationResult ListApplicationsXLineMT(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            var lReturn = new OperationResult();
            lReturn = ApplicationXLineMTDo.List(pConnInfo, pValues);
            return lReturn;
        }

        /// <summary>
        /// Lists the external sale rule data of applications through ExternalAppSaleRuleDo.
        /// </summary>
        public static OperationResult ListAppExternalSaleRule(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            var lReturn = new OperationResult();
            lReturn = ExternalAppSaleRuleDo.List(pConnInfo, pValues);
            return lReturn;
        }

        /// <summary>
        /// Lists incompatible applications through ExternalIncompatibleAppDo.
        /// </summary>
        public static OperationResult ListIncompatibleApps(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            var lReturn = new OperationResult();
            lReturn = ExternalIncompatibleAppDo.List(pConnInfo, pValues);
            return lReturn;
        }

        /// <summary>
        /// Shorter Save that passes null for the action, state, transport provider, line and
        /// incompatible-app lists, so those sections are skipped and their stored rows stay as they
        /// are. The conditions list and sale rule are still processed.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValuesApp, List<DataFieldCollection> pValuesValCond, DataFieldCollection pValuesAppSaleRule, bool pInsert)
        {
            return Save(pConnInfo, pValuesApp, pValuesValCond, null, null, null, null, null, pValuesAppSaleRule, pInsert);
        }

        /// <summary>
        /// Saves an application and its related rows in one transaction. Each step runs only while
        /// the previous result IsValid, and any failure rolls the whole transaction back. Each
        /// child set is replaced as a whole: all rows for the application's APP_ID and ISS_ID are
        /// deleted, then every given row is inserted. A null list leaves that set untouched, while
        /// an empty list deletes all of its rows.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValuesApp, List<DataFieldCollection> pValuesValCond, List<DataFieldCollection> pValuesValAction, List<DataFieldCollection> pValuesValStates, List<DataFieldCollection> pValuesValTP, List<DataFieldCollection> pValuesLineException, List<DataFieldCollection> pValuesIncompatibleApp, DataFieldCollection pValuesAppSaleRule, bool pInsert)
        {
            Transaction lTransaction = null;
            OperationResult lOperationResult = new OperationResult(), lReturn = new OperationResult();
            try
            {
                // One Transaction is passed to every Do call below, so the commit or rollback at
                // the end covers all of them together.
                lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

                // The registering user value gets "_N" appended when inserting and "_U" when
                // updating; for example "admin" becomes "admin_N". The collection is changed in
                // place before it reaches the insert and the final update.
                if (pInsert)
                    pValuesApp[ApplicationTd._APP_REGUSER] = pValuesApp[ApplicationTd._APP_REGUSER].ToString() + "_N";
                else
                    pValuesApp[ApplicationTd._APP_REGUSER] = pValuesApp[ApplicationTd._APP_REGUSER].ToString() + "_U";

                // Only the insert path writes the application row here. On update,
                // lOperationResult is still the freshly built result, and its IsValid decides
                // whether the sections below run.
                if (pInsert)
                    lOperationResult = ApplicationsDo.InsApplications(lTransaction, pValuesApp);

                // From here lReturn refers to the insert result, or the initial result on update.
                // That object is what a committed save returns, because later steps reassign
                // lOperationResult and not lReturn.
                lReturn = lOperationResult;

                #region Stategy validación condicional configurables
                // This section has no null check on pValuesValCond. A null list makes the foreach
                // throw, which the catch turns into a rollback and an exception result.
                if (lOperationResult.IsValid)
                {
                    DataFieldCollection lValCondition = new DataFieldCollection();
                    lValCondition.Add(ApplicationXValidatorConditionsTd._APP_ID, pValuesApp[ApplicationTd._APP_ID]);
                    lValCondition.Add(ApplicationXValidatorConditionsTd._ISS_ID, pValuesApp[ApplicationTd._ISS_ID]);
                    // The delete key is the application's APP_ID and ISS_ID, so existing
                    // conditions are cleared before the new set goes in. With an empty list the
                    // application ends up with none.
                    lOperationResult = ApplicationXValidatorConditionsDo.Delete(lTransaction, lValCondition);
                    if (lOperationResult.IsValid)
                    {
                        // The loop stops at the first failed insert. Because lOperationResult then
                        // reports invalid, every later section and the final update are skipped
                        // and the transaction is rolled back.
                        foreach (DataFieldCollection lValues in pValuesValCond)
                        {
                            DataFieldCollection lInsertValues = lValues;
                            lOperationResult = ApplicationXValidatorConditionsDo.Insert(lTransaction, lInsertValues);
                            if (lOperationResult.IsValid == false)
                                break;
                        }
                    }
                }
                #endregion

                #region Acciones de validadores condicionales configurables
                // Validator actions follow the same delete-then-insert pattern, keyed on APP_ID
                // and ISS_ID, and only when a list was given.
                if (lOperationResult.IsValid && pValuesValAction != null)
                {
                    DataFieldCollection lValAction = new DataFieldCollection();
                    lValAction.Add(ApplicationXValidatorActionTd._APP_ID, pValuesApp[ApplicationTd._APP_ID]);
                    lValAction.Add(ApplicationXValidatorActionTd._ISS_ID, pValuesApp[ApplicationTd._ISS_ID]);
                    lOperationResult = AppsXValidatorActionsDo.Delete(lTransaction, lValAction);
                    if (lOperationResult.IsValid)
                    {
                        foreach (DataFieldCollection lValues in pValuesValAction)
                        {
                            DataFieldCollection lInsertValues = lValues;
                            lOperationResult = AppsXValidatorActionsDo.Insert(lTransaction, lInsertValues);
                            if (lOperationResult.IsValid == false)
                                break;
                        }
                    }
                }
                #endregion

                #region Estados de validadores condicionales configurables
                // Validator states are replaced the same way when pValuesValStates is not null.
                if (lOperationResult.IsValid && pValuesValStates != null)
                {
                    DataFieldCollection lValStates = new DataFieldCollection();
                    lValStates.Add(ValidatorStatesXAppsTd._APP_ID, pValuesApp[ApplicationTd._APP_ID]);
                    lValStates.Add(ValidatorStatesXAppsTd._ISS_ID, pValuesApp[ApplicationTd._ISS_ID]);
                    lOperationResult = ValidatorStatesXAppsDo.Delete(lTransaction, lValStates);
                    if (lOperationResult.IsValid)
                    {
                        foreach (DataFieldCollection lValues in pValuesValStates)
                        {
                            DataFieldCollection lInsertValues = lValues;
                            lOperationResult = ValidatorStatesXAppsDo.Insert(lTransaction, lInsertValues);
                            if (lOperationResult.IsValid == false)
                                break;
                        }
                    }
                }
                #endregion

                #region Proveedores de transporte
                // Transport providers per application are replaced the same way when pValuesValTP
                // is not null.
                if (lOperationResult.IsValid && pValuesValTP != null)
                {
                    DataFieldCollection lValTP = new DataFieldCollection();
                    lValTP.Add(TransportProvidersXAppsTd._APP_ID, pValuesApp[ApplicationTd._APP_ID]);
                    lValTP.Add(TransportProvidersXAppsTd._ISS_ID, pValuesApp[ApplicationTd._ISS_ID]);
                    lOperationResult = TransportProvidersXAppsDo.Delete(lTransaction, lValTP);
                    if (lOperationResult.IsValid)
                    {
                        foreach (DataFieldCollection lValues in pValuesValTP)
                        {
                            DataFieldCollection lInsertValues = lValues;
                            lOperationResult = TransportProvidersXAppsDo.Insert(lTransaction, lInsertValues);
                            if (lOperationResult.IsValid == false)
                                break;
                        }
                    }
                }
                #endregion

                #region Línea MT
                // The application-to-line rows are replaced from pValuesLineException when it is
                // not null.
                if (lOperationResult.IsValid && pValuesLineException != null)
                {
                    DataFieldCollection lAppXLineMT = new DataFieldCollection();
                    lAppXLineMT.Add(ApplicationsXLineMTTd._APP_ID, pValuesApp[ApplicationTd._APP_ID]);
                    lAppXLineMT.Add(ApplicationsXLineMTTd._ISS_ID, pValuesApp[ApplicationTd._ISS_ID]);
                    lOperationResult = ApplicationXLineMTDo.Delete(lTransaction, lAppXLineMT);
                    if (lOperationResult.IsValid)
                    {
                        foreach (DataFieldCollection lValues in pValuesLineException)
                        {
                            DataFieldCollection lInsertValues = lValues;
                            lOperationResult = ApplicationXLineMTDo.Insert(lTransaction, lInsertValues);
                            if (lOperationResult.IsValid == false)
                                break;
                        }
                    }
                }
                #endregion

                #region Info Aplicaciones Externas asociadas a la App
                // The sale rule row is written in both modes, inserted on insert and updated
                // otherwise, so pValuesAppSaleRule must be provided by every caller.
                if (lOperationResult.IsValid)
                {
                    if (pInsert)
                        lOperationResult = ExternalAppSaleRuleDo.Insert(lTransaction, pValuesAppSaleRule);
                    else
                        lOperationResult = ExternalAppSaleRuleDo.Update(lTransaction, pValuesAppSaleRule);

                    if (lOperationResult.IsValid && pValuesIncompatibleApp != null)
                    {
                        DataFieldCollection lValIncompleApp = new DataFieldCollection();
                        // Incompatible-app rows are keyed by ISS_ID and APP_ID taken from the sale
                        // rule collection, not from pValuesApp.
                        lValIncompleApp.Add(ExternalIncompatibleAppTd._ISS_ID, pValuesAppSaleRule[ExternalAppSaleRuleTd._ISS_ID]);
                        lValIncompleApp.Add(ExternalIncompatibleAppTd._APP_ID, pValuesAppSaleRule[ExternalAppSaleRuleTd._APP_ID]);
                        lOperationResult = ExternalIncompatibleAppDo.Delete(lTransaction, lValIncompleApp);
                        if (lOperationResult.IsValid)
                        {
                            foreach (DataFieldCollection lValues in pValuesIncompatibleApp)
                            {
                                DataFieldCollection lInsertValues = lValues;
                                // Each row's ISS_ID and APP_ID are overwritten, or added when
                                // absent, with the sale rule's keys, so every inserted row belongs
                                // to the application being saved whatever keys the caller put in
                                // it.
                                if (lInsertValues.ContainsKey(ExternalIncompatibleAppTd._ISS_ID))
                                    lInsertValues[ExternalIncompatibleAppTd._ISS_ID] = pValuesAppSaleRule[ExternalAppSaleRuleTd._ISS_ID];
                                else
                                    lInsertValues.Add(ExternalIncompatibleAppTd._ISS_ID, pValuesAppSaleRule[ExternalAppSaleRuleTd._ISS_ID]);

                                if (lInsertValues.ContainsKey(ExternalIncompatibleAppTd._APP_ID))
                                    lInsertValues[ExternalIncompatibleAppTd._APP_ID] = pValuesAppSaleRule[ExternalAppSaleRuleTd._APP_ID];
                                else
                                    lInsertValues.Add(ExternalIncompatibleAppTd._APP_ID, pValuesAppSaleRule[ExternalAppSaleRuleTd._APP_ID]);

                                lOperationResult = ExternalIncompatibleAppDo.Insert(lTransaction, lInsertValues);
                                if (lOperationResult.IsValid == false)
                                    break;
                            }
                        }
                    }
                }
                #endregion

                if (lOperationResult.IsValid)
                {
                    // The application row is updated last, after all child rows, in both modes. On
                    // insert this follows the earlier InsApplications in the same transaction.
                    lOperationResult = ApplicationsDo.UpdApplications(lTransaction, pValuesApp);
                }

                // Commit happens only if every step stayed valid. Otherwise the rollback undoes
                // all of them and the failing step's result replaces lReturn, so the caller sees
                // that step's error.
                if (lOperationResult.IsValid)
                    lTransaction.Commit();
                else
                {
                    lTransaction.Rollback();
                    lReturn = lOperationResult;
                }
            }
            catch (Exception lException)
            {
                // lTransaction is null when the exception came from creating the database or
                // transaction, so there is nothing to roll back then.
                if (lTransaction != null)
                    lTransaction.Rollback();
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        /// <summary>
        /// Sets APP_RANDOMFINGER for one application. With a null pTransaction the method creates,
        /// commits and rolls back its own transaction. With a caller's transaction it only executes
        /// the statement, and the caller decides the commit or rollback.
        /// </summary>
        public static OperationResult UpdateRandomFinger(decimal pAPP_ID, decimal pRandomFinger, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            SqlQuery lSqlQuery;
            Transaction lTransaction;
            var lOperationResult = new OperationResult();

            // The transaction is created outside the try block, so a failure while opening it
            // reaches the caller as an exception instead of an OperationResult.
            if (pTransaction == null)
                lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                lTransaction = pTransaction;

            try
            {
                lSqlQuery = new SqlQuery(lTransaction, @" UPDATE APPLICATIONS 
                                                               SET APP_RANDOMFINGER = {0}
                                                             WHERE APP_ID = {1} ");

                // Values above zero are written as numbers, and zero or negative clears the
                // column. For example pRandomFinger 0 and pAPP_ID 15 give SET APP_RANDOMFINGER =
                // NULL WHERE APP_ID = 15.
                if (pRandomFinger > 0)
                    lSqlQuery.Query = string.Format(lSqlQuery.Query, pRandomFinger, pAPP_ID);
                else
                    lSqlQuery.Query = string.Format(lSqlQuery.Query, "NULL", pAPP_ID);

                // ReturnObject receives whatever ExecuteNonQuery returns for the UPDATE.
                lOperationResult.ReturnObject = lSqlQuery.ExecuteNonQuery();

                // Only a transaction created here is committed. A caller's transaction is left
                // open so it can take part in a larger unit of work.
                if (pTransaction == null)
                    lTransaction.Commit();
            }
            catch (Exception lException)
            {
                lOperationResult.OperationException = new SerializableException(lException);
                if (pTransaction == null)
                    lTransaction.Rollback();
            }

            return lOperationResult;
        }

        /// <summary>
        /// Lists applications with inner joins; same as List with pInner set to true.
        /// </summary>
        public static OperationResult List(DataFieldCollection pApplicationValues, ConnectionInfo pConnInfo)
        {
            return List(pApplicationValues, pConnInfo, true);
        }

        /// <summary>
        /// Lists applications from the Oracle correlation query regardless of the connected
        /// database type. The {FreeApps} and {ValuedApps} markers are replaced with the given text,
        /// and the result is sorted by pOrderBy when that is not empty.
        /// </summary>
        public static OperationResult ListCorrelation(DataFieldCollection pApplicationValues, ConnectionInfo pConnInfo, string pOrderBy, string pFreeApps, string pValuedApps)
        {
            DataBase.DataBase lDataBase;
            SqlQuery lQuery;
            var lReturn = new OperationResult();

            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);

                // The replacements are plain text substitution done before the SqlQuery is built,
                // so the two arguments become part of the SQL itself.
                var lQueryString = ApplicationQd.qListCorrelationApplicationOracle.Replace("{FreeApps}", pFreeApps)
                                                                                  .Replace("{ValuedApps}", pValuedApps);

                lQuery = new SqlQuery(lDataBase, lQueryString);
                lQuery.AddParameter(pApplicationValues);
                // An empty pOrderBy leaves the query unsorted. A null pOrderBy throws on Equals
                // and comes back as an exception result.
                if (!pOrderBy.Equals(string.Empty))
                {
                    lQuery.Query = lQuery.Query + " ORDER BY " + pOrderBy + " ASC";
                }

                lReturn.ReturnObject = lQuery.ExecuteDataTable();
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }


        /// <summary>
        /// Lists applications in one of two modes. With no filter values it uses the generic query
        /// sorted by APP_ID. With filter values it uses the Oracle or SQL Server variant, adds the
        /// filters and sorts by ISS_ID then APP_ID. pInner false turns the joins into left joins.
        /// </summary>
        public static OperationResult List(DataFieldCollection pApplicationValues, ConnectionInfo pConnInfo, bool pInner)
        {
            DataBase.DataBase lDataBase;
            SqlQuery lQuery;
            String vQuery = string.Empty;
            var lReturn = new OperationResult();

            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);

                // An empty collection selects the unfiltered query. A null collection throws here,
                // and the catch returns it as an exception result.
                if (pApplicationValues.Count == 0)
                {
                    vQuery = ApplicationQd.qListApplication;
                    if (!pInner)
                    {
                        // Replace changes every "INNER" in the query text to "LEFT", so
                        // applications without matching joined rows are also returned.
                        vQuery = vQuery.Replace("INNER", "LEFT");
                    }
                    lQuery = new SqlQuery(lDataBase, vQuery);
                    lQuery.Query = lQuery.Query + " ORDER BY APPLICATIONS." + ApplicationTd._APP_ID.Name + " ASC";
                }
                else
                {
                    // The filtered query differs by database type, so the variant is picked from
                    // the connected database.
                    if (lDataBase.DataBaseType == DataBaseType.Oracle)
                    {
                        vQuery = ApplicationQd.qListApplicationOracle;
                    }
                    else
                    {
                        vQuery = ApplicationQd.qListApplicationSql;
                    }
                    if (!pInner)
                    {
                        vQuery = vQuery.Replace("INNER", "LEFT");
                    }
                    lQuery = new SqlQuery(lDataBase, vQuery);
                    lQuery.AddParameter(pApplicationValues);
                    // Runs after AddParameter, so it also rewrites any "APP_ID=" that AddParameter
                    // put in the text. Each occurrence is prefixed with the APPLICATIONS table
                    // name so the condition names that table's column.
                    lQuery.Query = lQuery.Query.Replace("APP_ID=", "APPLICATIONS.APP_ID=");
                    // The filtered listing sorts by issuer and then application id. The unfiltered
                    // one above sorts by application id only.
                    lQuery.Query = lQuery.Query + " ORDER BY APPLICATIONS." + ApplicationTd._ISS_ID.Name + " , APPLICATIONS." + ApplicationTd._APP_ID.Name + " ASC";
                }
                lReturn.ReturnObject = lQuery.ExecuteDataTable();
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

    }
}
