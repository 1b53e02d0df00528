/*
 * Builds an encrypted card-template export. It decides which active card templates need a new
 * external version, inserts those versions, then packs the external template rows into a binary
 * file. Process drives everything inside one transaction: it reads active templates, their
 * application rows and the external template list, passes them to AnalysisCardTemplateToExport,
 * and writes new rows through FilterCardTemplatesXApplications and CreateExternalCardTemplate. It
 * then re-reads the external list and hands it to CreateEncriptFile, which serializes
 * CardTemplateDetail records behind a CardTemplateHeader, and EncriptFile encrypts the whole
 * buffer. The transaction is committed only when the file was built, and the encrypted bytes come
 * back in ReturnObject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static class whose only static fields are the two key strings at the end. Every other method
    /// works on DataTables passed in, so callers outside Process must supply results shaped like
    /// the queries Process runs.
    /// </summary>
    [Serializable]
    public static class ExternalCardTemplate
    {

        /// <summary>
        /// Returns an OperationResult whose ReturnObject holds the encrypted file bytes on success.
        /// Failures are not thrown to the caller: they arrive through child results or
        /// OperationException, because the catch below takes every exception after rolling back.
        /// </summary>
        public static OperationResult Process(ConnectionInfo pInfo)
        {

            // Stays null until the transaction is opened, which lets the catch block tell whether
            // there is anything to roll back.
            Transaction pTransaction = null;
            DataTable CardTemplates = null;
            DataTable CTXAppli = null;
            DataTable ExternalCT = null;
            DataTable AppZero = null;
            string _strTrace = string.Empty;

            List<string> _ctrIds;

            OperationResult pOperationResult = new OperationResult(5);
            var pOperationResultProcess = new OperationResult();

            try
            {
                pOperationResult.UseTicksOnTrace = false;
                pOperationResult.Trace("Iniciar transação do banco de dados...");
                pTransaction = new Transaction(Instance.CreateDatabase(pInfo));

                pOperationResult.Trace("Consultar CardTemplate...");
                CardTemplates = Select.TableFrom(QueryDictionaries.WebAdminExternalInterfaces.CardTemplateQd.qCardTemplatesActiveList, null, pInfo);

                pOperationResult.Trace("Consultar CardTemplateXApplications...");
                _strTrace = QueryDictionaries.WebAdminExternalInterfaces.CardTemplateXApplicationQd.qCardTemplatesXApplicationsByCardTemplatesActiveList;
                // SQL Server has no NVL, so every occurrence of the text NVL in the query is
                // swapped for ISNULL. Other database types run the query as written.
                if (pInfo.DataBaseType == (int)DataBaseType.SqlServer) { _strTrace = _strTrace.Replace("NVL", "ISNULL"); }

                CTXAppli = Select.TableFrom(_strTrace,null,pInfo); 

                pOperationResult.Trace("Consultar ExternalCardTemplate...");
                // This first read of the external templates only feeds the change analysis. It is
                // read again after any new versions are inserted, and that second read is the one
                // exported.
                ExternalCT= Select.TableFrom(QueryDictionaries.WebAdminExternalInterfaces.ExternalCardTemplateQd.qExternalCardTemplateMaxVersionList, null, pInfo);

                pOperationResult.Trace("Analisar quais templates precisam de nova versão...");
                // Holds CTE_ID values as text. The list is empty when every template already
                // matches its external rows; then nothing is inserted and the export uses the
                // existing external rows.
                _ctrIds = AnalysisCardTemplateToExport(CardTemplates, CTXAppli, ExternalCT);
                if (_ctrIds.Count > 0)
                {
                    pOperationResult.Trace("Criar nova versão de templates...");
                    // The insert helper receives the open transaction, so its new rows stay
                    // uncommitted until the file is built. A failure there is carried back in the
                    // child result it returns.
                    pOperationResult.ChildOperationResults.Add(FilterCardTemplatesXApplications(_ctrIds, CTXAppli, Instance.CreateDatabase(pInfo), pTransaction));
                    // Stops before building a file when the insert step reported a problem,
                    // undoing any versions already inserted.
                    if (!pOperationResult.IsValid)
                    {
                        pOperationResult.Trace("Erro na Criar nova versão de templates, executar rollback...", "CardTemplateExport");
                        pTransaction.Rollback();
                        return pOperationResult;
                    }
                }

                pOperationResult.Trace("Consultar templates que serão exportados...");
                // Read through the transaction rather than the connection info, so the rows
                // inserted above, still uncommitted, are part of the list to export.
                ExternalCT = Select.TableFrom(QueryDictionaries.WebAdminExternalInterfaces.ExternalCardTemplateQd.qExternalCardTemplateMaxVersionList, null, pTransaction);

                pOperationResult.Trace("Consultar aplicação zero que será exportada junto a cada template...");
                // When this query returns no rows, CreateEncriptFile writes no application-zero
                // records. The file then holds only the template rows and the closing record.
                AppZero = Select.TableFrom(QueryDictionaries.WebAdminExternalInterfaces.ExternalCardTemplateQd.qApplicationToExportTemplate, null, pInfo);

                pOperationResult.Trace("Criar arquivo de template...");
                pOperationResultProcess = CreateEncriptFile(ExternalCT, AppZero, pInfo);
                // Commit and rollback depend only on the file step. The file bytes are copied to
                // the top-level result only when the transaction is committed.
                if (pOperationResultProcess.IsValid)
                {
                    pTransaction.Commit();
                    pOperationResult.ReturnObject = pOperationResultProcess.ReturnObject;
                }
                else
                {
                    pTransaction.Rollback();
                }

                
                // The file step's result is attached in both branches, so its trace and any
                // exception reach the caller.
                pOperationResult.ChildOperationResults.Add(pOperationResultProcess);
            }
            catch (Exception ex)
            {
                // Rollback errors are ignored here so that the original exception, not a rollback
                // failure, is the one recorded.
                if (pTransaction != null)
                {
                    try { pTransaction.Rollback(); } catch { }
                }
                pOperationResult.OperationException = new SerializableException(ex);
            }

            return pOperationResult;
        }

        /// <summary>
        /// For each active template, compares its current application rows with the stored external
        /// rows and returns the CTE_ID of each template that needs a new external version. A
        /// template is chosen in three cases: it has no external rows but at least one application
        /// row; the two row counts differ; or some application row has no external row with equal
        /// values in every compared column. A template with neither application nor external rows
        /// is skipped.
        /// </summary>
        private static List<string> AnalysisCardTemplateToExport(DataTable pDtCardTemplates, DataTable pDtCardTemplatesXApplications, DataTable pDtExternalCardTemplate)
        {
            string strSelect;
            bool flgAdd;
            bool flgAdd2;

            List<string> _ctrIds = new List<string>();
            try
            {
                DataRow[] arrRows;
                // Cria lista de controles que possuem alteração em CardTemplateXApplications para o mesmo encontrado em ExternalCardTemplate
                foreach (DataRow row in pDtCardTemplates.Rows)
                {
                    flgAdd = true;
                    string _cte_id = row[TableDefinitions.CardTemplateTd._CTE_ID.Name].ToString();
                    // The id is concatenated straight into a DataTable filter, so it must be
                    // numeric text. The rows found are reused below as this template's external
                    // row count.
                    arrRows = pDtExternalCardTemplate.Select(TableDefinitions.CardTemplateTd._CTE_ID.Name + " = " + _cte_id + "");
                    // Example: template 9 with three application rows and no external rows is
                    // added here. With no application rows it is left out.
                    if (arrRows.Length <= 0)  //Cria um novo versão do controle
                    {
                        DataRow[] aRowsCTXApps = pDtCardTemplatesXApplications.Select(TableDefinitions.CardTemplateTd._CTE_ID.Name + " = " + _cte_id + "");
                        if (aRowsCTXApps.Length > 0)
                            _ctrIds.Add(_cte_id);
                        flgAdd = false;
                    }
                    if (!flgAdd)
                        continue;

                    DataRow[] aRowsCtrApp = pDtCardTemplatesXApplications.Select(TableDefinitions.CardTemplateTd._CTE_ID.Name + " = " + _cte_id + "");

                    // Example: two external rows against three application rows means the template
                    // is chosen at once, without comparing any column values.
                    if (arrRows.Length != aRowsCtrApp.Length)   //Cria um versão do controle
                    {
                        _ctrIds.Add(_cte_id);
                        flgAdd = false;
                    }

                    if (!flgAdd)
                        continue;

                    flgAdd2 = true;

                    // Mesma quantidade de registros... Analizar se semelhantes - Pode existir o caso em que a quantidade é igual mas o controle possui uma mesma aplicação mas com dados diferentes
                    foreach (DataRow rowCtrlApp in aRowsCtrApp)
                    {
                        // Each application row needs an external row that matches on CTE_ID and on
                        // every column below, where null must match null. The column names come
                        // from the external table definition and are looked up in the application
                        // row.
                        strSelect = string.Concat(TableDefinitions.CardTemplateTd._CTE_ID.Name, " = ", Extensions.DBToDecimal(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._CTE_ID.Name]));

                        if (string.IsNullOrEmpty(Extensions.DBToString(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._ISS_ID.Name])))
                            strSelect += " AND   ISS_ID is null";
                        else
                            strSelect += " AND   ISS_ID = " + Extensions.DBToDecimal(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._ISS_ID.Name]);

                        if (string.IsNullOrEmpty(Extensions.DBToString(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._APP_ID.Name])))
                            strSelect += " AND   APP_ID is null ";
                        else
                            strSelect += " AND   APP_ID = " + Extensions.DBToDecimal(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._APP_ID.Name]);

                        // Unlike the other columns, PUT_ID is appended in its string form rather
                        // than converted to decimal, so its text goes into the filter as it is.
                        if (string.IsNullOrEmpty(Extensions.DBToString(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._PUT_ID.Name])))
                            strSelect += " AND   PUT_ID is null ";
                        else
                            strSelect += " AND   PUT_ID = " + Extensions.DBToString(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._PUT_ID.Name]) + "";

                        if (string.IsNullOrEmpty(Extensions.DBToString(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._TG_ID.Name])))
                            strSelect += " AND   TG_ID  is null ";
                        else
                            strSelect += " AND   TG_ID  = " + Extensions.DBToDecimal(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._TG_ID.Name]) + "";

                        if (string.IsNullOrEmpty(Extensions.DBToString(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._VT_ID.Name])))
                            strSelect += " AND   VT_ID  is null ";
                        else
                            strSelect += " AND   VT_ID  = " + Extensions.DBToDecimal(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._VT_ID.Name]) + "";

                        if (string.IsNullOrEmpty(Extensions.DBToString(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._DS_ID.Name])))
                            strSelect += " AND   DS_ID  is null ";
                        else
                            strSelect += " AND   DS_ID  = " + Extensions.DBToDecimal(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._DS_ID.Name]) + "";

                        // The application row's CTA_VALDATEQTY and CTA_PERUSELIMIT values are
                        // compared with the external columns ECTE_VALDATEQTY and ECTE_PERUSELIMIT.
                        if (string.IsNullOrEmpty(Extensions.DBToString(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._CTA_VALDATEQTY.Name])))
                            strSelect += " AND   ECTE_VALDATEQTY  is null ";
                        else
                            strSelect += " AND   ECTE_VALDATEQTY    = " + Extensions.DBToDecimal(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._CTA_VALDATEQTY.Name]) + "";

                        if (string.IsNullOrEmpty(Extensions.DBToString(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._CTA_PERUSELIMIT.Name])))
                            strSelect += " AND   ECTE_PERUSELIMIT is null ";
                        else
                            strSelect += " AND   ECTE_PERUSELIMIT  = " + Extensions.DBToDecimal(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._CTA_PERUSELIMIT.Name]) + "";

                        if (string.IsNullOrEmpty(Extensions.DBToString(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._CTA_RESTRICT.Name])))
                            strSelect += " AND   CTA_RESTRICT is null ";
                        else
                            strSelect += " AND   CTA_RESTRICT      = " + Extensions.DBToDecimal(rowCtrlApp[TableDefinitions2.ExternalCardTemplateTd._CTA_RESTRICT.Name]) + "";

                        // Example: template 7 has two application rows and two external rows. One
                        // application row has TG_ID 4, but no external row of template 7 has TG_ID
                        // 4 together with the other equal values. Nothing matches, the loop stops
                        // and 7 is added.
                        arrRows = pDtExternalCardTemplate.Select(strSelect);
                        if (arrRows.Length <= 0)
                        {
                            // Precisa criar uma versão para o controle
                            flgAdd2 = false;
                            break;
                        }
                    }

                    // Reached only when the counts are equal. One unmatched application row is
                    // enough to add the template, and it is added once.
                    if (!flgAdd2)
                    {
                        _ctrIds.Add(_cte_id);
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return _ctrIds;
        }


        /// <summary>
        /// Inserts new external rows for each chosen template in list order, with one
        /// CreateExternalCardTemplate call per template, and stops at the first call that reports a
        /// problem. Only that failed result is attached as a child; successful calls leave none. An
        /// exception is recorded on the returned result instead of being thrown.
        /// </summary>
        private static OperationResult FilterCardTemplatesXApplications(List<string> pCardTemplateIdList, DataTable pDtCardTemplatesXApplications, DataBase lDataBase, Transaction pTransaction)
        {
            DataRow[]          rows;
            OperationResult         pOperationResult = new OperationResult();
            OperationResult         _operationResult = new OperationResult();
            try
            {
                pOperationResult.Trace("Início de inserção de registros na CardTemplatesXApplications.", "CardTemplateExport");
                foreach (string ctrID in pCardTemplateIdList)
                {
                    // Selects all application rows of this template. The unquoted concatenation
                    // relies on the ids being numeric text, as AnalysisCardTemplateToExport
                    // produces them.
                    rows = pDtCardTemplatesXApplications.Select("CTE_ID =" + ctrID);
                    _operationResult = CreateExternalCardTemplate(rows, lDataBase, pTransaction);
                    if (!_operationResult.IsValid)
                    {
                        pOperationResult.ChildOperationResults.Add(_operationResult);
                        break;
                    }
                }
                pOperationResult.Trace("Fim de inserção de registros na CardTemplatesXApplications.", "CardTemplateExport");
            }
            catch (Exception ex)
            {
                pOperationResult.Trace("Excessão: " + ex.Message + ".");
                pOperationResult.Trace("Erro na inserção de registros na CardTemplatesXApplications.", "CardTemplateExport");
                pOperationResult.OperationException = new SerializableException(ex);
            }
            return pOperationResult;
        }

        /// <summary>
        /// Inserts one external row per given application row within the caller's transaction,
        /// copying its ids, its optional settings and its ECTE_VERSION value. The counter lives in
        /// this call, and the filter step calls once per template, so counter indexes restart at 1
        /// for each template.
        /// </summary>
        public static OperationResult CreateExternalCardTemplate(DataRow[] pRowInternalList, DataBase lDataBase, Transaction pTransaction)
        {
            OperationResult         pOperationResult    = new OperationResult();
            OperationResult         pOperationResultTst = new OperationResult();
            DataFieldCollection         wFields             = null;
            // Counts the rows of this call whose APP_COUNTERSAMTYPE is "2". Those rows get
            // CTRINDEX values 1, 2, 3 in row order.
            int                         _iControle          = 0;
            string                      strValor            = string.Empty;

            foreach (DataRow row in pRowInternalList)
            {
                try
                {
                    pOperationResultTst = new OperationResult();
                    wFields = new DataFieldCollection();

                    // CTE_ID, ISS_ID and APP_ID are always written, even as empty text when the
                    // source is null. The guarded columns below are omitted when null, since a
                    // DBNull value turns into an empty string.
                    wFields.Add(TableDefinitions2.ExternalCardTemplateTd._CTE_ID,               row[TableDefinitions.CardTemplateXApplicationTd._CTE_ID.Name].ToString());
                    wFields.Add(TableDefinitions2.ExternalCardTemplateTd._ISS_ID,               row[TableDefinitions.CardTemplateXApplicationTd._ISS_ID.Name].ToString());
                    wFields.Add(TableDefinitions2.ExternalCardTemplateTd._APP_ID,               row[TableDefinitions.CardTemplateXApplicationTd._APP_ID.Name].ToString());
                    if (!string.IsNullOrEmpty(row[TableDefinitions.CardTemplateXApplicationTd._TG_ID.Name].ToString()))                    wFields.Add(TableDefinitions2.ExternalCardTemplateTd._TG_ID, row[TableDefinitions.CardTemplateXApplicationTd._TG_ID.Name].ToString());
                    if (!string.IsNullOrEmpty(row[TableDefinitions.CardTemplateXApplicationTd._PUT_ID.Name].ToString()))                    wFields.Add(TableDefinitions2.ExternalCardTemplateTd._PUT_ID, row[TableDefinitions.CardTemplateXApplicationTd._PUT_ID.Name].ToString());
                    if (!string.IsNullOrEmpty(row[TableDefinitions.CardTemplateXApplicationTd._CTA_PERUSELIMIT.Name].ToString()))           wFields.Add(TableDefinitions2.ExternalCardTemplateTd._ECTE_PERUSELIMIT, row[TableDefinitions.CardTemplateXApplicationTd._CTA_PERUSELIMIT.Name].ToString());
                    if (!string.IsNullOrEmpty(row[TableDefinitions.CardTemplateXApplicationTd._DS_ID.Name].ToString()))                     wFields.Add(TableDefinitions2.ExternalCardTemplateTd._DS_ID, row[TableDefinitions.CardTemplateXApplicationTd._DS_ID.Name].ToString());
                    if (!string.IsNullOrEmpty(row[TableDefinitions.CardTemplateXApplicationTd._VT_ID.Name].ToString()))                     wFields.Add(TableDefinitions2.ExternalCardTemplateTd._VT_ID, row[TableDefinitions.CardTemplateXApplicationTd._VT_ID.Name].ToString());
                    if (!string.IsNullOrEmpty(row[TableDefinitions.CardTemplateXApplicationTd._CTA_VALDATEQTY.Name].ToString()))            wFields.Add(TableDefinitions2.ExternalCardTemplateTd._ECTE_VALDATEQTY, row[TableDefinitions.CardTemplateXApplicationTd._CTA_VALDATEQTY.Name].ToString());
                    // The version number is used exactly as read from the application row; this
                    // method does not compute it.
                    wFields.Add(TableDefinitions2.ExternalCardTemplateTd._ECTE_VERSION, row[TableDefinitions.CardTemplateXApplicationTd._ECTE_VERSION.Name].ToString());
                    strValor = "";
                    // Example: rows with APP_COUNTERSAMTYPE 1, 2, 2 get no CTRINDEX, then 1, then
                    // 2.
                    if (row[TableDefinitions.CardTemplateXApplicationTd._APP_COUNTERSAMTYPE.Name].ToString() == "2")
                    {
                        _iControle++;
                        strValor = _iControle.ToString();
                    }
                    if (strValor != "")
                        wFields.Add(TableDefinitions2.ExternalCardTemplateTd._ECTE_CTRINDEX, strValor);
                    // A failed insert ends the loop, and its result becomes the only child. The
                    // later rows of this template are not written.
                    pOperationResultTst = ExternalCardTemplateDo.Insert(lDataBase, pTransaction, wFields);
                    if (!pOperationResultTst.IsValid)
                    {
                        pOperationResult.ChildOperationResults.Add(pOperationResultTst);
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // An exception in one row is stored on the result and the loop goes on with
                    // the next row. A later exception replaces the earlier one.
                    pOperationResult.OperationException = new SerializableException(ex);
                }
            }
            return pOperationResult;
        }

        /// <summary>
        /// Builds the encrypted template file from the external template rows and the optional
        /// application-zero row. It first reads SYS_ID and KeyTypeLock from the system parameters
        /// and looks up the key type's KT_EODCODE. It then writes one CardTemplateDetail per
        /// external row, puts an application-zero record before each new template or version, and
        /// ends with one closing record whose AppID is 65535. A CardTemplateHeader carrying the
        /// record count goes first, and the whole buffer is encrypted. Missing parameters or
        /// out-of-range values raise exceptions, which are stored on the result and leave
        /// ReturnObject unset.
        /// </summary>
        public static OperationResult CreateEncriptFile(DataTable pCardTemplate, DataTable pAppZero, ConnectionInfo pInfo)
        {
            string _strDecKeyType = "";
            string _strSysId = string.Empty;
            string _strKeyTypeLock = string.Empty;
            // Starts at -1, so a first row whose CTE_ID is in the 0 to 255 range that TemplateId
            // accepts counts as a new template.
            decimal _decPrevId = -1;
            byte _bPrevVersion = 0;
            int _cntRegs = 0;

            byte[] _byt;
            ASCIIEncoding _encoding = new ASCIIEncoding();
            DataSet _tbKeyType;
            OperationResult pOperationResult = new OperationResult();
            MemoryStream _memoryStreamHeader = new MemoryStream();
            MemoryStream _memoryStreamRegs = new MemoryStream();
            CardTemplateDetail _cardTemplatRegs;
            DataFieldCollection _wDataFields;

            try
            {
                pOperationResult.Trace("Início de encriptação do arquivo de template.");
                _strSysId = Select.SystemParameter("GENERAL", "SYS_ID", pInfo).ReturnObject.ToString();

                if (string.IsNullOrEmpty(_strSysId))
                {
                    throw new Exception("NOT_FOUND_SYSID");
                }
                _strKeyTypeLock = Select.SystemParameter("RECORDER", "KeyTypeLock", pInfo).ReturnObject.ToString();

                if (string.IsNullOrEmpty(_strKeyTypeLock))
                {
                    throw new Exception("NOT_FOUND_KEYTYPELOCK");
                }
                _wDataFields = new DataFieldCollection();
                // The lock code is uppercased before the lookup, so it finds a match only when
                // KT_CODE is stored in upper case.
                _wDataFields.Add(TableDefinitions.KeyTypesTd._KT_CODE, _strKeyTypeLock.ToUpper());
                _tbKeyType = Select.From(pInfo, QueryDictionaries.KeyTypesQd.qKeyEodCodeByKtCode, _wDataFields);
                // The first matching row supplies the key type used in the closing record. Having
                // no match aborts the whole file.
                if (_tbKeyType.Tables[0].Rows.Count > 0)
                {
                    _strDecKeyType = Extensions.DBToString(_tbKeyType.Tables[0].Rows[0][TableDefinitions.KeyTypesTd._KT_EODCODE.Name]);
                }
                else
                {
                    throw new Exception("NOT_FOUND_KEY_EODCODE");
                }

                foreach (DataRow row in pCardTemplate.Rows)
                {
                    // Writes an application-zero record before a row when application-zero data
                    // exists and the row's CTE_ID or ECTE_VERSION differs from the previous row's.
                    // Example: rows (5,v2), (5,v2), (6,v1) give app-zero, 5, 5, app-zero, 6. Rows
                    // of one template and version share a single app-zero record only when they
                    // are adjacent in the table.
                    if (pAppZero.Rows.Count > 0 && (_decPrevId != Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._CTE_ID.Name]) || (_decPrevId == Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._CTE_ID.Name]) && _bPrevVersion != Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._ECTE_VERSION.Name]))))
                    {
                        pOperationResult.Trace("Incluir aplicação zero...");

                        // This record fixes AppVersion, CtrIndex and Sector at 1. It takes IssId,
                        // TemplateId and TemplateVersion from the current template row and every
                        // other field from the first application-zero row.
                        _cardTemplatRegs = new CardTemplateDetail();
                        _cardTemplatRegs.Af_ID = Convert.ToByte(Extensions.DBToDecimal(pAppZero.Rows[0][TableDefinitions.ApplicationTd._AF_ID.Name]));
                        _cardTemplatRegs.Alg_Id = Convert.ToByte(Extensions.DBToDecimal(pAppZero.Rows[0][TableDefinitions.ApplicationTd._APP_ALGID.Name]));
                        _cardTemplatRegs.App_Kid = Convert.ToByte(Extensions.DBToDecimal(pAppZero.Rows[0][TableDefinitions.ApplicationTd._APP_SECTYPE.Name]));
                        // Padding the hex text on the left with spaces to 32 characters yields the
                        // 16 bytes App_String is marshaled at. ConvertHexStringToByteArray shows
                        // how the padding spaces parse.
                        _cardTemplatRegs.App_String = ConvertHexStringToByteArray(pAppZero.Rows[0][TableDefinitions.ApplicationTd._APP_STRING.Name].ToString().PadLeft(32));
                        _cardTemplatRegs.AppID = Convert.ToUInt16(Extensions.DBToDecimal(pAppZero.Rows[0][TableDefinitions.ApplicationTd._APP_ID.Name]));
                        _cardTemplatRegs.AppVersion = Convert.ToByte(1);
                        _cardTemplatRegs.BitMaskA = Convert.ToByte(Extensions.DBToDecimal(pAppZero.Rows[0][TableDefinitions.ApplicationTd._APP_KEYBITMASKA.Name]));
                        _cardTemplatRegs.BitMaskB = Convert.ToByte(Extensions.DBToDecimal(pAppZero.Rows[0][TableDefinitions.ApplicationTd._APP_KEYBITMASKB.Name]));
                        _cardTemplatRegs.CtrIndex = Convert.ToByte(1);
                        _cardTemplatRegs.DateStatus = Convert.ToByte(Extensions.DBToDecimal(pAppZero.Rows[0][TableDefinitions2.ExternalCardTemplateTd._DS_ID.Name]));
                        _cardTemplatRegs.IssId = Convert.ToUInt16(Extensions.DBToUInt16(row[TableDefinitions2.ExternalCardTemplateTd._ISS_ID.Name]));
                        _cardTemplatRegs.KeyType = Convert.ToByte(Extensions.DBToDecimal(pAppZero.Rows[0][TableDefinitions.ApplicationTd._KT_EODCODE.Name]));
                        _cardTemplatRegs.LevelA = Convert.ToByte(Extensions.DBToDecimal(pAppZero.Rows[0][TableDefinitions.ApplicationTd._APP_KEYLEVELA.Name]));
                        _cardTemplatRegs.LevelB = Convert.ToByte(Extensions.DBToDecimal(pAppZero.Rows[0][TableDefinitions.ApplicationTd._APP_KEYLEVELB.Name]));
                        _cardTemplatRegs.PerUseLimit = Convert.ToUInt16(Extensions.DBToUInt16(pAppZero.Rows[0][TableDefinitions2.ExternalCardTemplateTd._CTA_PERUSELIMIT.Name]));
                        _cardTemplatRegs.PerUseType = Convert.ToByte(Extensions.DBToDecimal(pAppZero.Rows[0][TableDefinitions2.ExternalCardTemplateTd._PUT_ID.Name]));
                        _cardTemplatRegs.SecBkp = Convert.ToByte(Extensions.DBToDecimal(pAppZero.Rows[0][TableDefinitions2.ExternalCardTemplateTd._CTYAPPSEC_SECBU.Name]));
                        _cardTemplatRegs.Sector = 1;
                        _cardTemplatRegs.SysId = Convert.ToUInt16(_strSysId);
                        _cardTemplatRegs.TemplateId = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._CTE_ID.Name]));
                        _cardTemplatRegs.TemplateVersion = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._ECTE_VERSION.Name]));
                        _cardTemplatRegs.TimeGroup = Convert.ToByte(Extensions.DBToDecimal(pAppZero.Rows[0][TableDefinitions2.ExternalCardTemplateTd._TG_ID.Name]));
                        _cardTemplatRegs.ValDateQty = Convert.ToUInt16(Extensions.DBToUInt16(pAppZero.Rows[0][TableDefinitions2.ExternalCardTemplateTd._CTA_VALDATEQTY.Name]));
                        _cardTemplatRegs.ValidityType = Convert.ToByte(Extensions.DBToDecimal(pAppZero.Rows[0][TableDefinitions2.ExternalCardTemplateTd._VT_ID.Name]));

                        // Every record written is counted toward RegQty in the header, including
                        // application-zero and closing records.
                        _cntRegs += 1;

                        _byt = DESCript.StructureToByteArray(_cardTemplatRegs);
                        _memoryStreamRegs.Write(_byt, 0, _byt.Length);
                    }

                    // Stored after the optional app-zero record, so the next row is compared with
                    // this one.
                    _decPrevId = Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._CTE_ID.Name]);
                    _bPrevVersion = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._ECTE_VERSION.Name]));

                    pOperationResult.Trace("Incluir aplicação...");

                    _cardTemplatRegs = new CardTemplateDetail();
                    // Each Convert.ToByte or Convert.ToUInt16 throws when its value falls outside
                    // 0–255 or 0–65535. That aborts the file through the catch below.
                    _cardTemplatRegs.Af_ID = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions.ApplicationTd._AF_ID.Name]));
                    _cardTemplatRegs.Alg_Id = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions.ApplicationTd._APP_ALGID.Name]));
                    _cardTemplatRegs.App_Kid = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions.ApplicationTd._APP_SECTYPE.Name]));
                    _cardTemplatRegs.App_String = ConvertHexStringToByteArray(row[TableDefinitions.ApplicationTd._APP_STRING.Name].ToString().PadLeft(32));
                    _cardTemplatRegs.AppID = Convert.ToUInt16(Extensions.DBToDecimal(row[TableDefinitions.ApplicationTd._APP_ID.Name]));
                    // AFV_VERSIONNBR is read by a literal column name rather than a table
                    // definition. The indexer throws if the external-template query does not
                    // return a column with that name.
                    _cardTemplatRegs.AppVersion = Convert.ToByte(Extensions.DBToDecimal(row["AFV_VERSIONNBR"]));
                    _cardTemplatRegs.BitMaskA = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions.ApplicationTd._APP_KEYBITMASKA.Name]));
                    _cardTemplatRegs.BitMaskB = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions.ApplicationTd._APP_KEYBITMASKB.Name]));
                    _cardTemplatRegs.CtrIndex = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._ECTE_CTRINDEX.Name]));
                    _cardTemplatRegs.DateStatus = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._DS_ID.Name]));
                    _cardTemplatRegs.IssId = Convert.ToUInt16(Extensions.DBToUInt16(row[TableDefinitions2.ExternalCardTemplateTd._ISS_ID.Name]));
                    _cardTemplatRegs.KeyType = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions.ApplicationTd._KT_EODCODE.Name]));
                    _cardTemplatRegs.LevelA = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions.ApplicationTd._APP_KEYLEVELA.Name]));
                    _cardTemplatRegs.LevelB = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions.ApplicationTd._APP_KEYLEVELB.Name]));
                    _cardTemplatRegs.PerUseLimit = Convert.ToUInt16(Extensions.DBToUInt16(row[TableDefinitions2.ExternalCardTemplateTd._ECTE_PERUSELIMIT.Name]));
                    _cardTemplatRegs.PerUseType = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._PUT_ID.Name]));
                    _cardTemplatRegs.SecBkp = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._CTYAPPSEC_SECBU.Name]));
                    // Unlike in the application-zero record, Sector comes from the row's
                    // CTYAPPSEC_SECTOR column.
                    _cardTemplatRegs.Sector = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._CTYAPPSEC_SECTOR.Name]));
                    _cardTemplatRegs.SysId = Convert.ToUInt16(_strSysId);
                    _cardTemplatRegs.TemplateId = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._CTE_ID.Name]));
                    _cardTemplatRegs.TemplateVersion = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._ECTE_VERSION.Name]));
                    _cardTemplatRegs.TimeGroup = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._TG_ID.Name]));
                    _cardTemplatRegs.ValDateQty = Convert.ToUInt16(Extensions.DBToUInt16(row[TableDefinitions2.ExternalCardTemplateTd._ECTE_VALDATEQTY.Name]));
                    _cardTemplatRegs.ValidityType = Convert.ToByte(Extensions.DBToDecimal(row[TableDefinitions2.ExternalCardTemplateTd._VT_ID.Name]));

                    _cntRegs += 1;

                    _byt = DESCript.StructureToByteArray(_cardTemplatRegs);
                    _memoryStreamRegs.Write(_byt, 0, _byt.Length);
                }

                /* Como importante incluir a String 0XFF no final do arquivo, a mesma indica o fim do CardTemplate */
                pOperationResult.Trace("Incluir último registro, referente à aplicação 0XFFF...");

                // The closing record ends the template list. Its AppID is 65535, App_String is
                // sixteen zero bytes, IssId and SysId both hold SYS_ID, KeyType is the KT_EODCODE
                // found above, and TemplateVersion is 1. It is written even when there are no
                // template rows.
                _cardTemplatRegs = new CardTemplateDetail();
                _cardTemplatRegs.Af_ID = 0;
                _cardTemplatRegs.Alg_Id = 0;
                _cardTemplatRegs.App_Kid = 2;
                _cardTemplatRegs.App_String = new byte[16];
                _cardTemplatRegs.AppID = 65535;
                _cardTemplatRegs.AppVersion = 0;
                _cardTemplatRegs.BitMaskA = 0;
                _cardTemplatRegs.BitMaskB = 0;
                _cardTemplatRegs.CtrIndex = 0;
                _cardTemplatRegs.DateStatus = 0;
                _cardTemplatRegs.IssId = Convert.ToUInt16(_strSysId);
                _cardTemplatRegs.KeyType = Convert.ToByte(_strDecKeyType);
                _cardTemplatRegs.LevelA = 0;
                _cardTemplatRegs.LevelB = 0;
                _cardTemplatRegs.PerUseLimit = 0;
                _cardTemplatRegs.PerUseType = 0;
                _cardTemplatRegs.SecBkp = 0;
                _cardTemplatRegs.Sector = 0;
                _cardTemplatRegs.SysId = Convert.ToUInt16(_strSysId);
                _cardTemplatRegs.TemplateId = 0;
                _cardTemplatRegs.TemplateVersion = 1;
                _cardTemplatRegs.TimeGroup = 0;
                _cardTemplatRegs.ValDateQty = 0;
                _cardTemplatRegs.ValidityType = 0;

                _cntRegs += 1;

                _byt = DESCript.StructureToByteArray(_cardTemplatRegs);
                _memoryStreamRegs.Write(_byt, 0, _byt.Length);

                pOperationResult.Trace("Criar cabeçalho do arquivo...");
                // The header is built last because RegQty needs the final count. It is still
                // written first, so it comes before the records in the output.
                var cardTemplatHeader = new CardTemplateHeader();

                cardTemplatHeader.Version = 1;
                // GetBytes returns one byte per character, and the 7 characters of _hardKey fill
                // the 7-byte HardKey field exactly.
                cardTemplatHeader.HardKey = _encoding.GetBytes(_hardKey);
                // Example: the rows (5,v2), (5,v2), (6,v1) give five records plus the closing one,
                // so RegQty is 6. Above 65535 records the conversion throws.
                cardTemplatHeader.RegQty = Convert.ToUInt16(_cntRegs);

                _byt = DESCript.StructureToByteArray(cardTemplatHeader);

                _memoryStreamHeader.Write(_byt, 0, _byt.Length);
                // GetBuffer can return more bytes than were written, so the copy is limited to
                // Length.
                _memoryStreamHeader.Write(_memoryStreamRegs.GetBuffer(), 0, (int)_memoryStreamRegs.Length);

                pOperationResult.Trace("Encriptar e gravar arquivo...");

                pOperationResult.ReturnObject = EncriptFile(_memoryStreamHeader);

                pOperationResult.Trace("Fim de encriptação do arquivo de template.", "CardTemplateExport");
            }
            catch (Exception ex)
            {
                pOperationResult.Trace("Excessão: " + ex.Message + ".");
                pOperationResult.Trace("Erro na encriptação do arquivo de template.", "CardTemplateExport");
                pOperationResult.OperationException = new SerializableException(ex);
            }

            return pOperationResult;
        }

        /// <summary>
        /// Turns hex text into bytes two characters at a time, giving Length / 2 bytes; an odd last
        /// character is dropped. byte.TryParse leaves 0 for a pair that fails to parse, and the
        /// HexNumber style allows surrounding white space. So a pair of spaces becomes 0, and a
        /// space plus a digit becomes that digit. Example: "ABC" padded to 32 characters gives 14
        /// zero bytes, then 0x0A and 0xBC.
        /// </summary>
        private static byte[] ConvertHexStringToByteArray(string pValue)
        {
            byte[] _returnBytes = new byte[pValue.Length / 2];
            int _count = 0;
            byte _byteTmp = 0;

            try
            {
                for (int i = 0; i < pValue.Length / 2; i++)
                {
                    byte.TryParse(pValue.Substring(_count, 2), System.Globalization.NumberStyles.HexNumber, null, out _byteTmp);
                    _returnBytes[i] = _byteTmp;
                    _count += 2;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return _returnBytes;
        }

        /// <summary>
        /// Copies the written part of the stream into an array and encrypts it with the key from
        /// _encriptKey and an 8-byte vector. The encrypted bytes it returns become the export's
        /// ReturnObject.
        /// </summary>
        private static byte[] EncriptFile(MemoryStream pCardTemplanteStream)
        {
            byte[] _bytKey;
            byte[] _bytInitVector;
            byte[] _bytMemoryStremCardTemplanteStream;
            byte[] _bytOutPut;

            try
            {
                _bytKey = new byte[8];
                ASCIIEncoding _encoding = new ASCIIEncoding();

                // The 16 hex digits of _encriptKey convert into an 8-byte key.
                _bytKey = ConvertHexStringToByteArray(_encriptKey);
                _bytInitVector = new byte[8];

                // The stream was only written to, so its Position equals the number of bytes
                // written: the header plus all records.
                _bytMemoryStremCardTemplanteStream = new byte[pCardTemplanteStream.Position];

                Buffer.BlockCopy(pCardTemplanteStream.GetBuffer(), 0, _bytMemoryStremCardTemplanteStream, 0, _bytMemoryStremCardTemplanteStream.Length);

                _bytOutPut = DESCript.Encrypt(_bytMemoryStremCardTemplanteStream, _bytKey, _bytInitVector, _bytMemoryStremCardTemplanteStream.Length);


            }
            catch (Exception ex)
            {
                throw ex;
            }
            return _bytOutPut;
        }

        /// <summary>
        /// ASCII text copied into the header's 7-byte HardKey field; its 7 characters match that
        /// field's size.
        /// </summary>
        private static string _hardKey = "HARDKEY";
        /// <summary>
        /// Hex text that EncriptFile converts into the encryption key, two digits per byte.
        /// </summary>
        private static string _encriptKey = "0000000000000000";

        /// <summary>
        /// One record of the file. Its fields are laid out in declaration order with no padding, 44
        /// bytes in all, with App_String fixed at 16 bytes. The field order here is the byte order
        /// of the record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct CardTemplateDetail
        {
            public Byte TemplateId;
            public Byte TemplateVersion;
            public UInt16 IssId;
            public UInt16 AppID;
            public Byte Af_ID;
            public Byte CtrIndex;
            public Byte AppVersion;
            public Byte Sector;
            public Byte SecBkp;
            public Byte TimeGroup;
            public Byte PerUseType;
            public UInt16 PerUseLimit;
            public Byte DateStatus;
            public Byte ValidityType;
            public UInt16 ValDateQty;
            public UInt16 SysId;
            public Byte KeyType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] App_String;
            public Byte App_Kid;
            public Byte Alg_Id;
            public Byte BitMaskA;
            public Byte LevelA;
            public Byte BitMaskB;
            public Byte LevelB;
        }

        /// <summary>
        /// The 10-byte file header: a version byte, the 7-byte HardKey, then the record count
        /// including the application-zero and closing records.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct CardTemplateHeader
        {
            public Byte Version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] HardKey;
            public UInt16 RegQty;
        }
    }
}
