/*
 * Reads, converts and saves end-of-day profile data through the framework's SelectCommand,
 * Transaction and OperationResult types. The two List methods and ListApplications turn filter
 * collections into SQL text, and every bound value is named in that text as ">>" followed by the
 * field name, with a value of the same name in the FieldList. The two rule converters pack an
 * integration type and a fare type into one number and unpack it again. Save writes a profile,
 * then its application links and the rules under each link, then its transport providers, all
 * under one Transaction. Errors are returned in the OperationResult, and exceptions are stored in
 * it rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    ///     Manager de EOD Profiles
    /// </summary>
    [Serializable]
    public static class EodProfiles
    {
        /// <summary>
        /// Realiza as validações do transport provider
        /// </summary>
        ///
        /// <param name="pConnInfo">Informaçoes da conexão</param>
        /// <param name="pValues"> Colecao de valores</param>
        /// <returns> retorna OperationResult com o resultado da validação </returns>
        private static OperationResult ValidateUpdateTranspProvider(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            // Starts with no messages; the method only ever adds the TP_CONTAINS_PROFILE error or
            // a stored exception to it.
            OperationResult bz_Result = new OperationResult();
            SelectCommand bz_Command;
            FieldList bz_Fields = new FieldList();

            // Any failure while querying is caught below and returned as OperationException, so
            // Save sees it through the result it gets back.
            try
            {

                //Verifica se ja tem esse profile associado a esse TP
                bz_Command = new SelectCommand(QueryDictionaries.WebAdminExternalInterfaces.EodProfilesQd.qTPWithoutProfile);

                // The same TP_ID and EPRF_ID pair is checked, both converted with DBToDecimal, so
                // the caller's entry must already hold EPRF_ID by this point.
                bz_Fields.Add(TableDefinitions.TransportProvidersTd._TP_ID.Name, pValues[TableDefinitions.TransportProvidersTd._TP_ID].DBToDecimal());
                bz_Fields.Add(TableDefinitions.TransportProvidersTd._EPRF_ID.Name, pValues[TableDefinitions.TransportProvidersTd._EPRF_ID].DBToDecimal());

                bz_Command.Fields.AddRange(bz_Fields);

                // Each query here builds its own database object from pConnInfo rather than taking
                // one from the caller. The error branch runs only when this first query returns no
                // rows.
                if (bz_Command.ReturnData(Instance.CreateDatabase(pConnInfo)).Rows.Count <= 0)
                {
                    DataTable bz_Table = new DataTable();
                    String bz_TranspProv = string.Empty;

                    // A fresh FieldList is needed so the EPRF_ID value bound to the first command
                    // is not carried into the second one.
                    bz_Fields = new FieldList();

                    bz_Command = new SelectCommand(QueryDictionaries.WebAdminExternalInterfaces.EodProfilesQd.qTPProfile);

                    bz_Fields.Add(TableDefinitions.TransportProvidersTd._TP_ID.Name, pValues[TableDefinitions.TransportProvidersTd._TP_ID].DBToDecimal());

                    bz_Command.Fields.AddRange(bz_Fields);

                    // This second query is keyed on TP_ID alone, and its rows only supply the text
                    // for the error message.
                    bz_Table = bz_Command.ReturnData(Instance.CreateDatabase(pConnInfo));

                    // When the second query returns nothing, the same error code is still raised,
                    // just with empty description arguments.
                    if (bz_Table.Rows.Count > 0)
                    {
                        // Only the first row is read, for the transport provider description and
                        // the profile description that fill the message.
                        bz_Result.AddErrorMessage("TP_CONTAINS_PROFILE", bz_Table.Rows[0][TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString(), bz_Table.Rows[0][TableDefinitions.EodProfilesTd._EPRF_DESC.Name].ToString());
                    }
                    else
                    {
                        bz_Result.AddErrorMessage("TP_CONTAINS_PROFILE",
                            string.Empty, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is wrapped in a SerializableException so it can travel inside the
                // serializable result.
                bz_Result.OperationException = new SerializableException(ex);
            }

            return bz_Result;
        }

        /// <summary>
        /// Converte de Integration Type e FareType para GeneralRule
        /// </summary>
        ///
        /// <param name="pValueIntegrationType">Informação do valor desejado</param>
        /// <param name="pValueFareType">Informação do valor desejado</param>
        /// <returns> retorna o valor de GeneralRule </returns>
        public static decimal ConvertTypeRuleToGeneralRule(decimal pValueIntegrationType, decimal pValueFareType)
        {
            // Base value for the integration type, to which the fare type is added below.
            decimal bZ_ReturnValue = 0;

            // The match is on the decimal's text, so only values that print exactly "0", "1" or
            // "2" hit a case; 1.0m prints "1.0" and falls through to default.
            switch (pValueIntegrationType.ToString())
            {
                // An unmatched integration type leaves the base at 0, so the result is then just
                // the fare type.
                case "0": //Sem Integração
                    bZ_ReturnValue = 0;
                    break;
                case "1": //Integração Parcial
                    // The bases 0, 16 and 32 leave room for small fare types below each one.
                    bZ_ReturnValue = 16;
                    break;
                case "2": //Integração Total
                    bZ_ReturnValue = 32;
                    break;
                default:
                    break;
            }

            // The fare type is added without a range check. Worked example: integration type 2
            // with fare type 1 gives 32 + 1 = 33, which ConvertGeneralRuleToTypeRule maps back to
            // 2 and 1.
            bZ_ReturnValue = bZ_ReturnValue + pValueFareType;

            return bZ_ReturnValue;
        }

        /// <summary>
        /// Converte de GeneralRule para Integration Type e FareType
        /// </summary>
        ///
        /// <param name="pValueGeneralRule">Informação do valor desejado</param>
        /// <param name="pValueIntegrationType">Informação do valor desejado</param>
        /// <param name="pValueFareType">Informação do valor desejado</param>
        public static void ConvertGeneralRuleToTypeRule(decimal pValueGeneralRule, out decimal pValueIntegrationType, out decimal pValueFareType)
        {
            // Both outputs start at 0, so any value not listed below returns integration type 0
            // and fare type 0.
            pValueIntegrationType = 0;
            pValueFareType = 0;

            // Only the nine values 0–2, 16–18 and 32–34 are decoded. Any other value, including
            // one whose text differs such as 16.0m, takes the default branch.
            switch (pValueGeneralRule.ToString())
            {
                case "0": //Sem Integração
                case "1": //Sem Integração
                case "2": //Sem Integração
                    pValueIntegrationType = 0;
                    // In this group the fare type is the general rule itself, for example 2 gives
                    // type 0 and fare 2.
                    pValueFareType = pValueGeneralRule;
                    break;
                case "16": //Integração Parcial
                case "17": //Integração Parcial
                case "18": //Integração Parcial
                    pValueIntegrationType = 1;
                    // Removes the base of 16 added by ConvertTypeRuleToGeneralRule, for example 17
                    // gives type 1 and fare 1.
                    pValueFareType = pValueGeneralRule - 16;
                    break;
                case "32": //Integração Total
                case "33": //Integração Total
                case "34": //Integração Total
                    pValueIntegrationType = 2;
                    // Removes the base of 32, for example 34 gives type 2 and fare 2.
                    pValueFareType = pValueGeneralRule - 32;

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        ///     Lista uma informação de EOD profiles sem paginação
        ///     (filtra EODProfile)
        /// </summary>
        ///
        /// <param name="pConnInfo">Informações da conexão</param>
        /// <param name="pFilters">Parâmetros que serão utilizados para trazer as informações</param>
        /// <returns> retorna OperationResult com os dados de EOD profiles sem paginação</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
        {
            SelectCommand bZ_Command;
            FieldList bZ_Fields = new FieldList();
            string bZ_Query;
            OperationResult bz_Result = new OperationResult();

            try
            {

                // "WHERE 1 = 1" lets every filter be appended the same way with " AND ". With an
                // empty filter collection, no condition is added.
                bZ_Query = QueryDictionaries.WebAdminExternalInterfaces.EodProfilesQd.qEodProfiles + " WHERE 1 = 1 ";

                // The query text uses each DataField's Name and DBType, and the collection
                // supplies the value bound to it.
                foreach (DataField bZ_Field in pFilters.Keys)
                {
                    if (bZ_Field.DBType == DataFieldType.Numeric)
                    {
                        // Numeric filters are exact matches, for example a numeric filter named
                        // EPRF_ID adds "AND EPRF_ID = >>EPRF_ID".
                        bZ_Query = bZ_Query + " AND " + bZ_Field.Name + " = " + ">>" + bZ_Field.Name;
                        bZ_Fields.Add(bZ_Field.Name, pFilters[bZ_Field]);
                    }
                    else if (bZ_Field.DBType == DataFieldType.Date)
                    {
                        // Date filters compare both sides after trunc, so the time of day is
                        // ignored on both the column and the value.
                        bZ_Query = bZ_Query + " AND trunc(" + bZ_Field.Name + ") = " + " Trunc( >>" + bZ_Field.Name + " ) ";
                        bZ_Fields.Add(bZ_Field.Name, pFilters[bZ_Field]);
                    }
                    else
                    {
                        bZ_Query = bZ_Query + " AND " + bZ_Field.Name + " LIKE " + ">>" + bZ_Field.Name;
                        // Every other type becomes a contains-match. The value "abc" is bound as
                        // "%ABC%", and only the value is upper-cased while the column is compared
                        // as stored.
                        bZ_Fields.Add(bZ_Field.Name, "%" + pFilters[bZ_Field].DBToString().ToUpper() + "%");
                    }
                }

                // This unpaged list sorts EPRF_ID ascending, then EPRF_DESC descending.
                bZ_Query = bZ_Query + " ORDER BY EPRF_ID, EPRF_DESC DESC";

                bZ_Command = new SelectCommand(bZ_Query);

                bZ_Command.Fields.AddRange(bZ_Fields);
                // The DataTable from ReturnData becomes ReturnObject, and callers read it from
                // there.
                bz_Result.ReturnObject = bZ_Command.ReturnData(Instance.CreateDatabase(pConnInfo));
            }
            catch (Exception ex)
            {
                bz_Result.OperationException = new SerializableException(ex);
            }

            return bz_Result;
        }

        /// <summary>
        ///     Lista uma informação de EOD profiles COM paginação
        ///     (filtra EODProfile)
        /// </summary>
        ///
        /// <param name="pConnInfo">Informações da conexão</param>
        /// <param name="pFilters">Parâmetros que serão utilizados para trazer as informações</param>
        /// <param name="pPage">Informação de página</param>
        /// <param name="pRowCount">Informação de quantidade de linha</param>
        /// <returns> retorna OperationResult com os dados de EOD profiles com paginação</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount)
        {
            DataBase bZ_DataBase;
            SelectCommand bZ_Command;
            FieldList bZ_Fields = new FieldList();
            string bZ_Query;
            OperationResult bz_Result = new OperationResult();

            try
            {
                // The database object is created before the query is built, and it is passed to
                // the paged ReturnData call below.
                bZ_DataBase = Instance.CreateDatabase(pConnInfo);

                // Filter handling matches the unpaged List; keep both in step when changing how a
                // type is compared.
                bZ_Query = QueryDictionaries.WebAdminExternalInterfaces.EodProfilesQd.qEodProfiles + " WHERE 1 = 1 ";

                foreach (DataField bZ_Field in pFilters.Keys)
                {
                    if (bZ_Field.DBType == DataFieldType.Numeric)
                    {
                        bZ_Query = bZ_Query + " AND " + bZ_Field.Name + " = " + ">>" + bZ_Field.Name;
                        bZ_Fields.Add(bZ_Field.Name, pFilters[bZ_Field]);
                    }
                    else if (bZ_Field.DBType == DataFieldType.Date)
                    {
                        bZ_Query = bZ_Query + " AND trunc(" + bZ_Field.Name + ") = " + " Trunc( >>" + bZ_Field.Name + " ) ";
                        bZ_Fields.Add(bZ_Field.Name, pFilters[bZ_Field]);
                    }
                    else
                    {
                        bZ_Query = bZ_Query + " AND " + bZ_Field.Name + " LIKE " + ">>" + bZ_Field.Name;
                        bZ_Fields.Add(bZ_Field.Name, "%" + pFilters[bZ_Field].DBToString().ToUpper() + "%");
                    }
                }

                // Unlike the unpaged List, this version sorts EPRF_ID descending as well.
                bZ_Query = bZ_Query + " ORDER BY EPRF_ID DESC, EPRF_DESC DESC";

                bZ_Command = new SelectCommand(bZ_Query);

                bZ_Command.Fields.AddRange(bZ_Fields);
                // ReturnData gets pPage and pRowCount here, so the framework's paged read decides
                // which rows are returned.
                bz_Result.ReturnObject = bZ_Command.ReturnData(bZ_DataBase, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                bz_Result.OperationException = new SerializableException(ex);
            }

            return bz_Result;
        }

        /// <summary>
        ///     Lista aplicativos
        /// </summary>
        ///
        /// <param name="pConnInfo">Informações da conexão</param>
        /// <returns> retorna OperationResult com os dados de aplicativos</returns>
        public static OperationResult ListApplications(ConnectionInfo pConnInfo)
        {
            // With an empty filter collection, neither condition below is added, so the query runs
            // with only its own text.
            return ListApplications(pConnInfo, new DataFieldCollection());
        }

        /// <summary>
        ///     Lista aplicativos
        /// </summary>
        ///
        /// <param name="pConnInfo">Informações da conexão</param>
        /// <param name="pFilters">Parâmetros que serão utilizados para trazer as informações</param>
        /// <returns> retorna OperationResult com os dados de aplicativos</returns>
        public static OperationResult ListApplications(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
        {
            SelectCommand bZ_Command;
            FieldList bZ_Fields = new FieldList();
            string bZ_Query;
            OperationResult bz_Result = new OperationResult();

            try
            {

                //Definir o STRING para Oracle
                if (pConnInfo.DataBaseType == DataBaseType.Oracle.DBToUInt16())
                {
                    // The query text takes the string concatenation operator as its {0} argument:
                    // "||" for Oracle, "+" for any other database type.
                    bZ_Query = string.Format(QueryDictionaries.WebAdminExternalInterfaces.EodProfilesQd.qApplications, "||");
                }
                else
                {
                    bZ_Query = string.Format(QueryDictionaries.WebAdminExternalInterfaces.EodProfilesQd.qApplications, "+");
                }

                #region PARAMETROS

                // Only APP_ID and ISS_ID are read from pFilters; any other key in the collection
                // is ignored.
                if (pFilters.ContainsKey(TableDefinitions.ApplicationTd._APP_ID))
                {
                    bZ_Query = bZ_Query + " AND APP." + TableDefinitions.ApplicationTd._APP_ID.Name + " = " + " >>" + TableDefinitions.ApplicationTd._APP_ID.Name;
                    // Conditions are written against the APP alias, and values are converted with
                    // DBToDecimal before binding.
                    bZ_Fields.Add(TableDefinitions.ApplicationTd._APP_ID.Name, pFilters[TableDefinitions.ApplicationTd._APP_ID].DBToDecimal());
                }

                if (pFilters.ContainsKey(TableDefinitions.ApplicationTd._ISS_ID))
                {
                    bZ_Query = bZ_Query + " AND APP." + TableDefinitions.ApplicationTd._ISS_ID.Name + " = " + " >>" + TableDefinitions.ApplicationTd._ISS_ID.Name;
                    bZ_Fields.Add(TableDefinitions.ApplicationTd._ISS_ID.Name, pFilters[TableDefinitions.ApplicationTd._ISS_ID].DBToDecimal());
                }

                #endregion

                // The ORDER BY is added last, after any filter conditions.
                bZ_Query = bZ_Query + " ORDER BY DS_APP_ISS";

                bZ_Command = new SelectCommand(bZ_Query);

                bZ_Command.Fields.AddRange(bZ_Fields);
                bz_Result.ReturnObject = bZ_Command.ReturnData(Instance.CreateDatabase(pConnInfo));
            }
            catch (Exception ex)
            {
                bz_Result.OperationException = new SerializableException(ex);
            }

            return bz_Result;
        }

        /// <summary>
        /// Salva informações de EOD profiles sem transação
        /// </summary>
        ///
        /// <param name="pConInfo">Informações da conexão</param>
        /// <param name="pValuesProfile">Informações do profile a ser alterado</param>
        /// <param name="pValuesApps">Informações dos aplicativos do profile</param>
        /// <param name="pValuesTP">Informações dos transport providers do profile</param>
        /// <returns> retorna OperationResult com os dados para salvar EOD profiles</returns>
        public static OperationResult Save(ConnectionInfo pConInfo, DataFieldCollection pValuesProfile, List<DataFieldCollection> pValuesApps, List<DataFieldCollection> pValuesTP)
        {
            // Passes a null transaction, so the full Save opens, commits and rolls back its own.
            return Save(null, pConInfo, pValuesProfile, pValuesApps, pValuesTP);
        }

        /// <summary>
        ///     Salva informações de EOD profiles c/ transação
        /// </summary>
        ///
        /// <param name="pTrans">Informações da Transacao</param>
        /// <param name="pConInfo">Informações da conexão</param>
        /// <param name="pValuesProfile">Informações do profile a ser alterado</param>
        /// <param name="pValuesApps">Informações dos aplicativos do profile</param>
        /// <param name="pValuesTP">Informações dos transport providers do profile</param>
        /// <returns> retorna OperationResult com os dados para salvar EOD profiles</returns>
        public static OperationResult Save(Transaction pTrans, ConnectionInfo pConInfo, DataFieldCollection pValuesProfile, List<DataFieldCollection> pValuesApps, List<DataFieldCollection> pValuesTP)
        {
            // Passes a null database, so the full Save builds one from pConInfo.
            return Save(pTrans, null, pConInfo, pValuesProfile, pValuesApps, pValuesTP);
        }

        /// <summary>
        ///     Salva informações de EOD profiles com ou sem transação
        /// </summary>
        ///
        /// <param name="pTrans">Informações da Transacao</param>
        /// <param name="pDataBase">Informações de DataBase</param>
        /// <param name="pConInfo">Informações da conexão</param>
        /// <param name="pValuesProfile">Informações do profile a ser alterado</param>
        /// <param name="pValuesApps">Informações dos aplicativos do profile</param>
        /// <param name="pValuesTP">Informações dos transport providers do profile</param>
        /// <returns> retorna OperationResult com os dados para salvar EOD profiles</returns>
        public static OperationResult Save(Transaction pTrans, DataBase pDataBase, ConnectionInfo pConInfo, DataFieldCollection pValuesProfile, List<DataFieldCollection> pValuesApps, List<DataFieldCollection> pValuesTP)
        {
            // Status of the whole save; each step below runs only while it stays valid, and it
            // decides commit or rollback at the end.
            OperationResult bZ_Result = new OperationResult();
            Transaction bZ_Trans;
            DataBase bZ_DataBase;
            // A database object from the caller is reused; otherwise one is created from pConInfo.
            if (pDataBase == null)
                bZ_DataBase = Instance.CreateDatabase(pConInfo);
            else
                bZ_DataBase = pDataBase;

            // Whether pTrans was null also decides, at the end and in the catch, whether this
            // method commits or rolls back. A caller that passes a transaction must finish it.
            if (pTrans == null)
                bZ_Trans = new Transaction(bZ_DataBase);
            else
                bZ_Trans = pTrans;

            try
            {
                #region TITULO

                // A present EPRF_ID means the profile already exists and is updated; an absent one
                // means a new profile is inserted. REGDATE is filled with the current time only
                // when the caller left it out.
                if (pValuesProfile.ContainsKey(TableDefinitions.EodProfilesTd._EPRF_ID))
                {
                    if (!pValuesProfile.ContainsKey(TableDefinitions.EodProfilesTd._EPRF_REGDATE))
                        pValuesProfile.Add(TableDefinitions.EodProfilesTd._EPRF_REGDATE, System.DateTime.Now);

                    // On this path EPRF_STATUS is not set here, so the status checks further down
                    // read whatever the caller supplied.
                    bZ_Result = EodProfilesDo.Update(pConInfo, bZ_Trans, pValuesProfile);
                }
                else
                {
                    // The new ID comes from the table's sequence and is added to pValuesProfile,
                    // so the caller's collection holds it after Save returns.
                    decimal bZ_IdPProvider = DataBaseSequence.GetNextValue(pConInfo, TableDefinitions.EodProfilesTd.SequenceName);

                    pValuesProfile.Add(TableDefinitions.EodProfilesTd._EPRF_ID, bZ_IdPProvider);

                    if (!pValuesProfile.ContainsKey(TableDefinitions.EodProfilesTd._EPRF_REGDATE))
                        pValuesProfile.Add(TableDefinitions.EodProfilesTd._EPRF_REGDATE, System.DateTime.Now);

                    // A new profile always gets status "A", whether or not the caller supplied a
                    // status.
                    if (!pValuesProfile.ContainsKey(TableDefinitions.EodProfilesTd._EPRF_STATUS))
                        pValuesProfile.Add(TableDefinitions.EodProfilesTd._EPRF_STATUS, "A");
                    else
                        pValuesProfile[TableDefinitions.EodProfilesTd._EPRF_STATUS] = "A";

                    bZ_Result = EodProfilesDo.Insert(bZ_DataBase, bZ_Trans, pValuesProfile);
                }

                #endregion

                #region APLICATIVOS

                if (bZ_Result.IsValid)
                {
                    DataFieldCollection bz_Values = new DataFieldCollection();
                    decimal bZ_IdEodProfilesApps = -1;

                    // All application links of this profile are passed to
                    // InactiveApplicationsProfiles before the posted list is written back; its
                    // return value is not checked.
                    bz_Values.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRF_ID, pValuesProfile[TableDefinitions.EodProfilesTd._EPRF_ID].DBToDecimal());
                    EodProfilesXApplications.InactiveApplicationsProfiles(bZ_Trans, pConInfo, bz_Values);

                    // Application links are re-added only for status "A". For any other status
                    // they stay as InactiveApplicationsProfiles left them, and no error is raised.
                    if (pValuesProfile[TableDefinitions.EodProfilesTd._EPRF_STATUS].ToString() == "A")
                    {
                        // A profile with status "A" must arrive with at least one application;
                        // otherwise REQUIRED_APPLICATION is added and no links are saved.
                        if (pValuesApps.Count <= 0)
                            bZ_Result.AddErrorMessage("REQUIRED_APPLICATION");

                        if (bZ_Result.IsValid)
                        {
                            foreach (DataFieldCollection bZ_Value in pValuesApps)
                            {
                                // Only entries that carry both APP_ID and ISS_ID are written as
                                // links. Optional fields such as grace period, fare rule and user
                                // are copied only when present.
                                if (bZ_Value.ContainsKey(TableDefinitions.EodProfilesXApplicationsTd._APP_ID) && bZ_Value.ContainsKey(TableDefinitions.EodProfilesXApplicationsTd._ISS_ID))
                                {
                                    // bz_Values is reused for every row written in this loop, so
                                    // it is cleared before each one.
                                    bz_Values.Clear();
                                    bZ_IdEodProfilesApps = -1;

                                    if (bZ_Value.ContainsKey(TableDefinitions.EodProfilesXApplicationsTd._APP_ID))
                                        bz_Values.Add(TableDefinitions.EodProfilesXApplicationsTd._APP_ID, bZ_Value[TableDefinitions.EodProfilesXApplicationsTd._APP_ID].DBToDecimal());

                                    if (bZ_Value.ContainsKey(TableDefinitions.EodProfilesXApplicationsTd._ISS_ID))
                                        bz_Values.Add(TableDefinitions.EodProfilesXApplicationsTd._ISS_ID, bZ_Value[TableDefinitions.EodProfilesXApplicationsTd._ISS_ID].DBToDecimal());

                                    if (bZ_Value.ContainsKey(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_FAREGRACEPERIOD))
                                        bz_Values.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_FAREGRACEPERIOD, bZ_Value[TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_FAREGRACEPERIOD].DBToDecimal());

                                    if (bZ_Value.ContainsKey(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_FARERULE))
                                        bz_Values.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_FARERULE, bZ_Value[TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_FARERULE].DBToDecimal());

                                    if (bZ_Value.ContainsKey(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_REGUSER))
                                        bz_Values.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_REGUSER, bZ_Value[TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_REGUSER].ToString());

                                    // Profile ID, registration date and status "A" are always set
                                    // here, whatever the entry carries.
                                    bz_Values.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRF_ID, pValuesProfile[TableDefinitions.EodProfilesTd._EPRF_ID].DBToDecimal());
                                    bz_Values.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_REGDATE, System.DateTime.Now);
                                    bz_Values.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_STATUS, "A");

                                    // Each link is saved through its own Save, inside the same
                                    // transaction.
                                    bZ_Result = EodProfilesXApplications.Save(bZ_Trans, pConInfo, bz_Values);

                                    // The link ID is read back from bz_Values after the save. It
                                    // is found only if EodProfilesXApplications.Save has added
                                    // EPRFAPP_ID to that collection.
                                    if (bz_Values.ContainsKey(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_ID))
                                        bZ_IdEodProfilesApps = bz_Values[TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_ID].DBToDecimal();
                                }

                                // Validity action and validity condition rows are keyed by the
                                // link ID in bZ_IdEodProfilesApps, so they are written only when
                                // that value is zero or more.
                                if (bZ_IdEodProfilesApps >= 0)
                                {
                                    #region RULE VALIDITY ACTION

                                    if (bZ_Result.IsValid && bZ_Value.ContainsKey(TableDefinitions.EodProfilesXAppsXValActTd._VA_ID))
                                    {
                                        bz_Values.Clear();

                                        // The action row needs just the link ID and VA_ID; VA_ID
                                        // comes from the entry and is converted with DBToDecimal.
                                        bz_Values.Add(TableDefinitions.EodProfilesXAppsXValActTd._EPRFAPP_ID, bZ_IdEodProfilesApps);
                                        bz_Values.Add(TableDefinitions.EodProfilesXAppsXValActTd._VA_ID, bZ_Value[TableDefinitions.EodProfilesXAppsXValActTd._VA_ID].DBToDecimal());

                                        bZ_Result = EodProfilesXAppsXValAct.Save(bZ_Trans, pConInfo, bz_Values);
                                    }

                                    #endregion

                                    #region RULE VALIDITY CONDITION

                                    if (bZ_Result.IsValid && bZ_Value.ContainsKey(TableDefinitions.EodProfilesXAppsXValCondTd._VC_ID))
                                    {
                                        bz_Values.Clear();

                                        // Same pattern for the condition row, with VC_ID in place
                                        // of VA_ID.
                                        bz_Values.Add(TableDefinitions.EodProfilesXAppsXValCondTd._EPRFAPP_ID, bZ_IdEodProfilesApps);
                                        bz_Values.Add(TableDefinitions.EodProfilesXAppsXValCondTd._VC_ID, bZ_Value[TableDefinitions.EodProfilesXAppsXValCondTd._VC_ID].DBToDecimal());

                                        bZ_Result = EodProfilesXAppsXValCond.Save(bZ_Trans, pConInfo, bz_Values);
                                    }

                                    #endregion
                                }

                                // The first failed save ends the loop, and its result carries the
                                // error on to the commit decision.
                                if (!bZ_Result.IsValid)
                                    break;
                            }
                        }
                    }
                }

                #endregion

                #region TRANSPORT PROVIDERS

                if (bZ_Result.IsValid)
                {
                    DataFieldCollection bz_Values = new DataFieldCollection();
                    // Every transport provider now pointing at this profile is passed to
                    // UpdateTranspProvRemoveProfile before the posted list is applied again.
                    bz_Values.Add(TableDefinitions.TransportProvidersTd._EPRF_ID, pValuesProfile[TableDefinitions.EodProfilesTd._EPRF_ID].DBToDecimal());

                    EodProfilesDo.UpdateTranspProvRemoveProfile(pConInfo, bZ_Trans, bz_Values);

                    // Providers are re-linked only for status "A"; any other status ends with the
                    // profile removed from them. Unlike applications, an empty list raises no
                    // error here.
                    if (pValuesProfile[TableDefinitions.EodProfilesTd._EPRF_STATUS].ToString() == "A")
                    {
                        foreach (DataFieldCollection bZ_Value in pValuesTP)
                        {
                            // The caller's entries are changed in place: REGDATE is added when
                            // missing, and EPRF_ID is added to each one.
                            if (!bZ_Value.ContainsKey(TableDefinitions.TransportProvidersTd._TP_REGDATE))
                                bZ_Value.Add(TableDefinitions.TransportProvidersTd._TP_REGDATE, System.DateTime.Now);

                            bZ_Value.Add(TableDefinitions.TransportProvidersTd._EPRF_ID, pValuesProfile[TableDefinitions.EodProfilesTd._EPRF_ID].DBToDecimal());
                            
                            // Each provider is checked by ValidateUpdateTranspProvider before its
                            // update, and the validation result replaces bZ_Result.
                            bZ_Result = ValidateUpdateTranspProvider(pConInfo, bZ_Value);

                            // The update runs only when validation added no error.
                            if (bZ_Result.IsValid)
                                bZ_Result = EodProfilesDo.UpdateTransportProviders(pConInfo, bZ_Trans, bZ_Value);

                            // The first provider that fails validation or update stops the loop.
                            if (!bZ_Result.IsValid)
                                break;
                        }
                    }
                }

                #endregion

                // Only a transaction this method opened is committed or rolled back here. The else
                // belongs to the inner if, so rollback runs when pTrans is null and the result is
                // invalid.
                if (pTrans == null)
                    if (bZ_Result.IsValid)
                        bZ_Trans.Commit();
                    else
                        bZ_Trans.Rollback();
            }
            catch (Exception ex)
            {
                // An exception rolls back a transaction this method opened, but leaves a caller's
                // transaction for the caller to handle. The exception is then stored in the
                // result.
                if (pTrans == null)
                    bZ_Trans.Rollback();

                bZ_Result.OperationException = new SerializableException(ex);
            }
            return bZ_Result;
        }
    }
}
