/*
 * Maps rows of CARDTEMPLATESXAPPLICATIONS, each linking a card template (CTE_ID) to an issuer and
 * application with period, time-group, validity, line and date-status settings, and reads and
 * writes them through the framework's SelectCommand, InsertCommand, UpdateCommand and SqlQuery.
 * Loading selects a row whose APP_ID column joins a 3-digit issuer and a 5-digit application
 * number, and the query text is picked for Oracle or SQL Server by database type. Add and Update
 * first split that joined number back into ISS_ID and APP_ID, then run ValidateDateStatus and
 * rewrap its DateStatusException. Add refuses duplicates through ValidateExist, and Update deletes
 * the row instead when DeleteStatus is "I". Two more queries find a template's first application
 * by priority in a provider group, and a recharge's template and card ids.
 */
using System;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;
using System.Data;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class {
    /// <summary>
    /// APP_ID and APP_ID_ both read and write _APP_ID, and Add and Update rewrite APP_ID and ISS_ID
    /// in place, so an instance's key values change after either call.
    /// </summary>
    [Serializable]
    [Mercury.Library.Attributes.ClassDetails("Template do Cartão com Aplicação")]
    public sealed class CardTemplateXApplications : Mercury.Library.Base.Object {

        #region Local Variables

        public enum SelectType {
            Get_Applications_By_CTE_ID
        }
        /// <summary>
        /// Returns the APP_ID values linked to one template; as in every query here, &gt;&gt;CTE_ID
        /// marks a parameter filled from the command's fields.
        /// </summary>
        public const string CONST_Get_Applications_By_CTE_ID = @"SELECT APP_ID
                                        FROM CARDTEMPLATESXAPPLICATIONS
                                        WHERE CTE_ID = >>CTE_ID";

        const string QUERY_Get_Applications_By_CTE_ID = @"SELECT APP_ID
                                        FROM CARDTEMPLATESXAPPLICATIONS
                                        WHERE CTE_ID = >>CTE_ID";
        /// <summary>
        /// Oracle form: lpad pads ISS_ID to 3 and APP_ID to 5 characters, and the concatenation is
        /// cast to decimal, so issuer 12 with application 345 gives '01200345' and then 1200345.
        /// The WHERE compares the table's own APP_ID column, not this alias.
        /// </summary>
        private const string ORACLE_QUERYCONSTRUCTOR_APP_ID_ISS_ID = "SELECT CTE_ID,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID,PUT_ID,TG_ID,VP_ID,LG_ID,LM_ID,VT_ID,DS_ID,\r\n            CTA_VALDATEQTY,CTA_PERUSELIMIT,CTA_RESTRICT "
            + "FROM CARDTEMPLATESXAPPLICATIONS WHERE  ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID";


        /// <summary>
        /// SQL Server form built with Replicate and LEN, giving the same joined value; issuer 7
        /// with application 45 gives '00700045', which is 700045 as a decimal.
        /// </summary>
        private const string SQL_QUERYCONSTRUCTOR_APP_ID_ISS_ID = @"SELECT CTE_ID,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,PUT_ID,TG_ID,VP_ID,LG_ID,LM_ID,VT_ID,DS_ID,
            CTA_VALDATEQTY,CTA_PERUSELIMIT,CTA_RESTRICT 
            FROM CARDTEMPLATESXAPPLICATIONS WHERE  ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID";

        /// <summary>
        /// Same joined APP_ID, also filtered by template; the three-key constructor picks this text
        /// or the next one by database type.
        /// </summary>
        private const string ORACLE_QUERYCONSTRUCTOR_APP_ID_ISS_ID_CTE_ID = "SELECT CTE_ID,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID,PUT_ID,TG_ID,VP_ID,LG_ID,LM_ID,VT_ID,DS_ID,CTA_VALDATEQTY,CTA_PERUSELIMIT,CTA_RESTRICT FROM CARDTEMPLATESXAPPLICATIONS WHERE CTE_ID = >>CTE_ID AND ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID";

        private const string SQL_QUERYCONSTRUCTOR_APP_ID_ISS_ID_CTE_ID = "SELECT CTE_ID,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,PUT_ID,TG_ID,VP_ID,LG_ID,LM_ID,VT_ID,DS_ID,CTA_VALDATEQTY,CTA_PERUSELIMIT,CTA_RESTRICT FROM CARDTEMPLATESXAPPLICATIONS WHERE CTE_ID = >>CTE_ID AND ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID";

        /// <summary>
        /// Takes the applications of an active template that are active members of provider group
        /// PAG_ID, orders them by PAGAPP_PRIORITYORDER and keeps the first row through Oracle's
        /// ROWNUM. The result has at most one row, the one with the smallest priority order value.
        /// </summary>
        const string GET_APPLICATION_BY_APPLICATION_GROUP_PRIORITY = @" SELECT * FROM (SELECT 
                                                                                CT.CTE_ID, 
                                                                                CTE_DESC,
                                                                                CT.UT_ID, 
                                                                                CTA.ISS_ID, 
                                                                                CTA.APP_ID, 
                                                                                PAGXA.PAGAPP_PRIORITYORDER 
                                                                                FROM CARDTEMPLATES CT
                                                                                        JOIN CARDTEMPLATESXAPPLICATIONS CTA  ON CTA.CTE_ID = CT.CTE_ID 
                                                                                        JOIN PROVIDERAPPLICATIONGROUPXAPPS PAGXA ON PAGXA.APP_ID = CTA.APP_ID AND PAGXA.PAGAPP_STATUS = 'A'
                                                                                WHERE CT.CTE_STATUS = 'A'  AND PAG_ID = >> PAG_ID 
                                                                                      AND CT.CTE_ID = >> CTE_ID  ORDER BY PAGXA.PAGAPP_PRIORITYORDER) WHERE ROWNUM = 1 ";
        /// <summary>
        /// Returns CD_ID and CTE_ID for one RECHARGEINFO row. When that row's CTE_ID is null, NVL
        /// puts in the SYSTEMPARAMETERS value for code CTEID and type VTWEB; that scalar subquery
        /// must yield at most one distinct SP_VALUE.
        /// </summary>
        const string GET_CTE_ID_CD_ID_By_RI_ID_Or_SYSTEMPARAMETER_CTE_ID = @"SELECT 
                                                                            NVL(CTE_ID,(SELECT DISTINCT(SP_VALUE) 
                                                                                        FROM SYSTEMPARAMETERS 
                                                                                        WHERE SP_CODE = 'CTEID'  AND SP_TYPE = 'VTWEB'))  CTE_ID,
                                                                            CD_ID FROM 
                                                                            RECHARGEINFO WHERE RI_ID =>> RI_ID";

        /// <summary>
        /// Backing fields start at 0. ValidateDateStatus, through MethodIsNull, and the column
        /// choices in Add and Update treat 0 as not filled.
        /// </summary>
        decimal _CTE_ID;
        decimal _ISS_ID;
        decimal _APP_ID;
        decimal _PUT_ID;
        decimal _TG_ID;
        decimal _VP_ID;
        decimal _LG_ID;
        decimal _LM_ID;
        decimal _VT_ID;
        decimal _DS_ID;
        decimal _CTA_VALDATEQTY;
        decimal _CTA_PERUSELIMIT;
        decimal _CTA_RESTRICT;
        string _DeleteStatus;

        #endregion

        #region Constructors

        /// <summary>
        /// Loads one link by its full key. On both Oracle and SQL Server only the 5-digit
        /// application part of the padded key is sent.
        /// </summary>
        public CardTemplateXApplications(decimal pApp_id, decimal pIss_id, decimal pCte_id) {

            // A new database handle is created for each call, and its DataBaseType chooses between
            // the Oracle and SQL Server text.
            CYREVIA.Framework.DataBase.DataBase database = Library.DataBase.Instance.CreateDatabase();

            SelectCommand selectCTAInfo = database.DataBaseType == DataBaseType.Oracle ? new SelectCommand(ORACLE_QUERYCONSTRUCTOR_APP_ID_ISS_ID_CTE_ID) : new SelectCommand(SQL_QUERYCONSTRUCTOR_APP_ID_ISS_ID_CTE_ID);

            selectCTAInfo.Fields.Add("CTE_ID", pCte_id);
            selectCTAInfo.Fields.Add("ISS_ID", pIss_id);

            // The table's APP_ID column holds only the application part, so the joined key is cut
            // down. If 1200345 pads to '01200345', characters 3 to 7 are '00345', which is sent as
            // 345. The issuer comes from pIss_id, not from this key.
            selectCTAInfo.Fields.Add("APP_ID", Convert.ToDecimal(CardTemplateXApplications.PadLeftAppID(pApp_id.ToString()).Substring(3, 5)));

            // The returned row, whose APP_ID column carries the joined issuer and application
            // value, is handed to ReflectRow.
            DataRow row = selectCTAInfo.ReturnDataRow(database);

            ReflectRow(row);
        }

        /// <summary>
        /// Loads a link by application and issuer without a template. The issuer value is taken
        /// from pIss_id on both databases.
        /// </summary>
        public CardTemplateXApplications(decimal pApp_id, decimal pIss_id) {
            CYREVIA.Framework.DataBase.DataBase database = Library.DataBase.Instance.CreateDatabase();
            SelectCommand selectCTAInfo = database.DataBaseType == DataBaseType.Oracle ? new SelectCommand(ORACLE_QUERYCONSTRUCTOR_APP_ID_ISS_ID) : new SelectCommand(SQL_QUERYCONSTRUCTOR_APP_ID_ISS_ID);

            // pApp_id is sent unchanged, so it must already be the stored application number. The
            // joined value that these queries return would not match the column.
            selectCTAInfo.Fields.Add("APP_ID", pApp_id);
            selectCTAInfo.Fields.Add("ISS_ID", pIss_id);

            DataRow row = selectCTAInfo.ReturnDataRow(database);
            ReflectRow(row);
        }

        /// <summary>
        /// Creates an instance from column values without querying the database; Build turns DBNull
        /// arguments into 0.
        /// </summary>
        public CardTemplateXApplications(decimal pApp_id, decimal pIss_id,
            decimal cte_id,
            object pPut_id, object pTg_id, object pVp_id, object pLg_id, object pLm_id, object pVt_id, object pDs_id,
            object pCta_valdateqty, object pCta_peruselimit, object pCta_restrict) {
            Build(pApp_id, pIss_id, cte_id, pPut_id, pTg_id, pVp_id, pLg_id, pLm_id, pVt_id, pDs_id, pCta_valdateqty,
                pCta_peruselimit, pCta_restrict);
        }

        /// <summary>
        /// Empty instance, to be filled through its properties before Add or Update.
        /// </summary>
        public CardTemplateXApplications() { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets each property, mapping DBNull to 0 (Convert.ToDecimal also gives 0 for null). It
        /// then stores the raw arguments, DBNull included, into Row through BuildRow in column
        /// order.
        /// </summary>
        public void Build(decimal pCte_id, decimal pIss_id, decimal pApp_id,
            object pPut_id, object pTg_id, object pVp_id, object pLg_id, object pLm_id, object pVt_id, object pDs_id,
            object pCta_valdateqty, object pCta_peruselimit, object pCta_restrict) {
            CTE_ID = pCte_id;
            // ISS_ID is assigned while _APP_ID still holds its earlier value. On a new instance,
            // where APP_ID is 0, pIss_id is therefore kept as given; the setter can only derive
            // the issuer from an APP_ID assigned before it.
            ISS_ID = pIss_id;
            APP_ID = pApp_id;
            PUT_ID = pPut_id == DBNull.Value ? System.Convert.ToDecimal(0) : System.Convert.ToDecimal(pPut_id);
            TG_ID = pTg_id == DBNull.Value ? System.Convert.ToDecimal(0) : System.Convert.ToDecimal(pTg_id);
            // A VP_ID of 0 that comes from DBNull later counts as empty in ValidateDateStatus and
            // is left out of the insert.
            VP_ID = pVp_id == DBNull.Value ? System.Convert.ToDecimal(0) : System.Convert.ToDecimal(pVp_id);
            LG_ID = pLg_id == DBNull.Value ? System.Convert.ToDecimal(0) : System.Convert.ToDecimal(pLg_id);
            LM_ID = pLm_id == DBNull.Value ? System.Convert.ToDecimal(0) : System.Convert.ToDecimal(pLm_id);
            VT_ID = pVt_id == DBNull.Value ? System.Convert.ToDecimal(0) : System.Convert.ToDecimal(pVt_id);
            DS_ID = pDs_id == DBNull.Value ? System.Convert.ToDecimal(0) : System.Convert.ToDecimal(pDs_id);
            CTA_VALDATEQTY = pCta_valdateqty == DBNull.Value ? System.Convert.ToDecimal(0) : System.Convert.ToDecimal(pCta_valdateqty);
            CTA_PERUSELIMIT = pCta_peruselimit == DBNull.Value ? System.Convert.ToDecimal(0) : System.Convert.ToDecimal(pCta_peruselimit);
            CTA_RESTRICT = pCta_restrict == DBNull.Value ? System.Convert.ToDecimal(0) : System.Convert.ToDecimal(pCta_restrict);

            BuildRow(Row, new object[] { pCte_id, pIss_id, pApp_id, pPut_id, pTg_id, pVp_id, pLg_id, pLm_id, pVt_id, pDs_id, pCta_valdateqty, pCta_peruselimit, pCta_restrict });
        }

        /// <summary>
        /// Maps "no value" markers to null. A boxed decimal 0 or -1 and an empty string return
        /// null, other decimals and strings return themselves, and any other type returns null. A
        /// null argument throws at value.GetType(). In this class it is only called with decimal
        /// properties.
        /// </summary>
        public object MethodIsNull(object value) {
            object obj = null;

            if (value.GetType() == Type.GetType("System.Decimal")) {

                // Example: VP_ID 0 or -1 gives null, so DS_ID 0 rejects it as missing; VP_ID 3
                // returns 3.
                if ((decimal)value == new decimal(0) ||
                    (decimal)value == new decimal(-1)) {
                    obj = null;
                }
                else {

                    obj = value;
                }
            }
            else
                if (value.GetType() == Type.GetType("System.String")) {
                    if ((string)value == "" ||
                        (string)value == string.Empty) {

                        obj = null;
                    }
                    else {

                        obj = value;
                    }
                }

            return obj;
        }

        /// <summary>
        /// Inserts this link once the key is split and the date rules pass. A duplicate key, a
        /// failed validation and a database error each surface as an Exception with its own
        /// message.
        /// </summary>
        public void Add() {
            Boolean isException = false;

            try {
                // Splits the joined key. If _APP_ID pads to '01200345', tmpApp is 345 and issid is
                // 12. A plain 345 pads to '00000345', which gives issid 0, so ISS_ID keeps its
                // current value.
                decimal tmpApp = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(3, 5));
                decimal issid = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                // This runs before APP_ID is shortened, because the ISS_ID setter re-derives from
                // _APP_ID while it has 7 or more characters. Once APP_ID holds the 5-digit part, a
                // second Add or Update leaves ISS_ID alone.
                if (issid != 0) ISS_ID = issid;

                APP_ID = tmpApp;
          
                // Date rules are checked before any database access; a DateStatusException ends up
                // in the first catch.
                ValidateDateStatus();

                // The insert happens only when COUNT(*) for the split (CTE_ID, ISS_ID, APP_ID) key
                // is 0.
                if (ValidateExist() == new Decimal(0)) {
                    InsertCommand insertCardModelInfoXIssuer = new InsertCommand("CARDTEMPLATESXAPPLICATIONS");
                    insertCardModelInfoXIssuer.Fields.Add("CTE_ID", CTE_ID);
                    insertCardModelInfoXIssuer.Fields.Add("ISS_ID", ISS_ID);
                    insertCardModelInfoXIssuer.Fields.Add("APP_ID", APP_ID);
                    // PUT_ID and TG_ID are always written, even when 0. VP_ID, LG_ID, LM_ID and
                    // VT_ID are written only when positive and are otherwise left out of the
                    // column list.
                    insertCardModelInfoXIssuer.Fields.Add("PUT_ID", PUT_ID);
                    insertCardModelInfoXIssuer.Fields.Add("TG_ID", TG_ID);

                    if (VP_ID > 0)
                        insertCardModelInfoXIssuer.Fields.Add("VP_ID", VP_ID);

                    if (LG_ID > 0)
                        insertCardModelInfoXIssuer.Fields.Add("LG_ID", LG_ID);

                    if (LM_ID > 0)
                        insertCardModelInfoXIssuer.Fields.Add("LM_ID", LM_ID);

                    if (VT_ID > 0)
                        insertCardModelInfoXIssuer.Fields.Add("VT_ID", VT_ID);

                    insertCardModelInfoXIssuer.Fields.Add("DS_ID", DS_ID);
                    insertCardModelInfoXIssuer.Fields.Add("CTA_VALDATEQTY", CTA_VALDATEQTY);
                    insertCardModelInfoXIssuer.Fields.Add("CTA_PERUSELIMIT", CTA_PERUSELIMIT);
                    insertCardModelInfoXIssuer.Fields.Add("CTA_RESTRICT", CTA_RESTRICT);
                    insertCardModelInfoXIssuer.Execute(Library.DataBase.Instance.CreateDatabase());
                }
                else {
                    // The flag lets the general catch below keep the duplicate message instead of
                    // the generic insert error.
                    isException = true;
                    throw new Exception("Template de Cartão com Aplicação já cadastrado!");
                }
            }
            catch (DateStatusException ex) {
                // Rewrapped as a plain Exception that keeps the validation message, so callers see
                // the date rule text.
                throw new Exception(ex.Message, ex);
            }
            catch (Exception ex) {
                // Any other failure, including database errors from ValidateExist or Execute, gets
                // the generic insert message with the cause as inner exception.
                if (!isException)
                    throw new Exception("Erro ao inserir um Modelo de Cartão com Aplicação", ex);
                else throw new Exception("Template de Cartão com Aplicação já cadastrado!", ex);
            }
        }

        /// <summary>
        /// Saves changes to an existing link, or deletes it when DeleteStatus is "I". The key is
        /// split exactly as in Add before it is used.
        /// </summary>
        public void Update() {
            try {
                decimal tmpApp = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(3, 5));
                decimal issid = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                if (issid != 0) ISS_ID = issid;

                APP_ID = tmpApp;

                // Validation also runs before the delete branch, so a row marked "I" is removed
                // only if its date settings pass ValidateDateStatus.
                ValidateDateStatus();
                // Null, or any value other than "I", takes the update path.
                if (DeleteStatus != "I") {
                    UpdateCommand updateCardModelInfoXIssuer = new UpdateCommand("CARDTEMPLATESXAPPLICATIONS");
                    // PUT_ID is written unconditionally, even when 0.
                    updateCardModelInfoXIssuer.Fields.Add("PUT_ID", PUT_ID);
                    if (TG_ID > 0) updateCardModelInfoXIssuer.Fields.Add("TG_ID", TG_ID);
                    if (VP_ID > 0) updateCardModelInfoXIssuer.Fields.Add("VP_ID", VP_ID);
                    else updateCardModelInfoXIssuer.Fields.Add("VP_ID", null);

                    // LG_ID, VP_ID and VT_ID are written as null when they are 0, which clears
                    // them. TG_ID and LM_ID are left untouched when they are 0.
                    if (LG_ID > 0) updateCardModelInfoXIssuer.Fields.Add("LG_ID", LG_ID);
                    else updateCardModelInfoXIssuer.Fields.Add("LG_ID", null);

                    if (LM_ID > 0) updateCardModelInfoXIssuer.Fields.Add("LM_ID", LM_ID);
                    if (VT_ID > 0) updateCardModelInfoXIssuer.Fields.Add("VT_ID", VT_ID);
                    else updateCardModelInfoXIssuer.Fields.Add("VT_ID", null);
                    updateCardModelInfoXIssuer.Fields.Add("DS_ID", DS_ID);
                    updateCardModelInfoXIssuer.Fields.Add("CTA_VALDATEQTY", CTA_VALDATEQTY);
                    updateCardModelInfoXIssuer.Fields.Add("CTA_PERUSELIMIT", CTA_PERUSELIMIT);
                    updateCardModelInfoXIssuer.Fields.Add("CTA_RESTRICT", CTA_RESTRICT);
                    // The WHERE uses the split CTE_ID, ISS_ID and APP_ID. Its <<NAME markers are
                    // filled from Conditions, separately from the SET fields.
                    updateCardModelInfoXIssuer.Condition = "WHERE CTE_ID = <<CTE_ID and ISS_ID = <<ISS_ID and APP_ID = <<APP_ID";
                    updateCardModelInfoXIssuer.Conditions.Add("CTE_ID", CTE_ID);
                    updateCardModelInfoXIssuer.Conditions.Add("ISS_ID", ISS_ID);
                    updateCardModelInfoXIssuer.Conditions.Add("APP_ID", APP_ID);
                    updateCardModelInfoXIssuer.Execute(Library.DataBase.Instance.CreateDatabase());
                }
                else {
                    // The delete runs as a raw SqlQuery with >>NAME parameters bound by
                    // AddParameter.
                    SqlQuery sqlIss = new SqlQuery(Library.DataBase.Instance.CreateDatabase(), @"DELETE 
                                                    FROM CARDTEMPLATESXAPPLICATIONS 
                                                    WHERE CTE_ID = >>CTE_ID 
                                                        AND ISS_ID = >>ISS_ID 
                                                        AND APP_ID = >>APP_ID ");
                    sqlIss.AddParameter("CTE_ID", CTE_ID);
                    sqlIss.AddParameter("ISS_ID", ISS_ID);
                    sqlIss.AddParameter("APP_ID", APP_ID);
                    sqlIss.ExecuteNonQuery();
                }
            }
            catch (DateStatusException ex) {
                throw new Exception(ex.Message, ex);
            }
            catch (Exception ex) {
                // Failures from either branch, other than validation, are wrapped in
                // CYREVIAException with the cause kept.
                throw new CYREVIA.Framework.Exceptions.CYREVIAException("Erro ao atualizar um Modelo de Cartão com Aplicação", ex);

            }
        }

        /// <summary>
        /// Enforces which validity fields each date status allows, with 0 and -1 counted as empty
        /// through MethodIsNull. DS_ID 0 needs VP_ID and forbids VT_ID and CTA_VALDATEQTY, DS_ID 1
        /// and 2 forbid VP_ID and need both of the others, and any other DS_ID throws. Checks stop
        /// at the first broken rule; for example, DS_ID 1 with VP_ID 0, VT_ID 2 and CTA_VALDATEQTY
        /// 30 passes.
        /// </summary>
        private void ValidateDateStatus() {
            if (DS_ID == new decimal(0)) //FIXED DATES
            {
                if (MethodIsNull(VP_ID) == null)
                    throw new DateStatusException("Para o Tipo de Data \"DATAS FIXAS\" o campo Validade deve estar preenchido.");
                if (MethodIsNull(VT_ID) != null)
                    throw new DateStatusException("Para o Tipo de Data \"DATAS FIXAS\" o campo Tipo de Validade não pode estar preenchido.");
                if (MethodIsNull(CTA_VALDATEQTY) != null)
                    throw new DateStatusException("Para o Tipo de Data \"DATAS FIXAS\" o campo Quantidade não pode estar preenchido.");
            }
            else if (DS_ID == new decimal(1)) //FIXED START DATE
            {
                if (MethodIsNull(VP_ID) != null)
                    throw new DateStatusException("Para o Tipo de Data \"DATA INÍCIO FIXO\" o campo Validade não pode estar preenchido.");
                if (MethodIsNull(VT_ID) == null)
                    throw new DateStatusException("Para o Tipo de Data \"DATA INÍCIO FIXO\" o campo Tipo de Validade deve estar preenchido.");
                if (MethodIsNull(CTA_VALDATEQTY) == null)
                    throw new DateStatusException("Para o Tipo de Data \"DATA INÍCIO FIXO\" o campo Quantidade deve estar preenchido.");
            }
            else if (DS_ID == new decimal(2)) //FIXED END DATE
            {
                if (MethodIsNull(VP_ID) != null)
                    throw new DateStatusException("Para o Tipo de Data \"DATA FIM FIXO\" o campo Validade não pode estar preenchido.");
                if (MethodIsNull(VT_ID) == null)
                    throw new DateStatusException("Para o Tipo de Data \"DATA FIM FIXO\" o campo Tipo de Validade deve estar preenchido.");
                if (MethodIsNull(CTA_VALDATEQTY) == null)
                    throw new DateStatusException("Para o Tipo de Data \"DATA FIM FIXO\" o campo Quantidade deve estar preenchido.");
            }
            else {
                throw new DateStatusException("DateSatus não implementado");
            }
        }


        #endregion

        /// <summary>
        /// Uses the parameters only, not instance state. The query filters by both template and
        /// group and returns at most one row, the one with the lowest PAGAPP_PRIORITYORDER.
        /// </summary>
        public DataTable GetApplicationsFromCTEIDorbyApplicationGroup(decimal pPAG_ID, decimal pCTE_ID) {
            try {
                SelectCommand selectApplication = new SelectCommand(GET_APPLICATION_BY_APPLICATION_GROUP_PRIORITY);

                selectApplication.Fields.Add("CTE_ID", pCTE_ID);
                selectApplication.Fields.Add("PAG_ID", pPAG_ID);

                // This path has no database-type switch, and the query text relies on Oracle's
                // ROWNUM.
                return selectApplication.ReturnData(Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex) {

                throw new Exception("Erro consultar aplicativos do grupo informado.", ex);
            }
        }

        /// <summary>
        /// Returns CTE_ID and CD_ID for one recharge, with CTE_ID falling back to the system
        /// parameter; instance state is not touched.
        /// </summary>
        public DataTable GetCTEIDCDIDByRIID(decimal pRI_ID) {
            try {
                SelectCommand _select;
                _select = new SelectCommand(GET_CTE_ID_CD_ID_By_RI_ID_Or_SYSTEMPARAMETER_CTE_ID);
                _select.Fields.Add("RI_ID", pRI_ID);
                return _select.ReturnData(Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex) {
                // Errors are wrapped with a fixed message, with the original as inner exception.
                throw new Exception("Erro consultar RechargeInfo.", ex);
            }
        }

        /// <summary>
        /// Counts rows that have the instance's current key. Add calls it after splitting APP_ID,
        /// so the count is taken against the stored application part.
        /// </summary>
        decimal ValidateExist() {
            string _queryText = @"SELECT COUNT(*) FROM CARDTEMPLATESXAPPLICATIONS WHERE CTE_ID = >>CTE_ID AND ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID";
            SelectCommand _select = new SelectCommand(_queryText);
            _select.Fields.Add("CTE_ID", CTE_ID);
            _select.Fields.Add("ISS_ID", ISS_ID);
            _select.Fields.Add("APP_ID", APP_ID);
            // The COUNT(*) scalar is converted to decimal, and Add compares it with 0.
            return Convert.ToDecimal(_select.ReturnScalar(Library.DataBase.Instance.CreateDatabase()));
        }



        #region PropertyDetails

        /// <summary>
        /// Primary-key application number. It can hold either the joined issuer and application
        /// value loaded by the queries or the stored 5-digit part; Add and Update turn the first
        /// into the second.
        /// </summary>
        [PrimaryKey]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Aplicação", VarType.Decimal, 30, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationXIssCollection", "APP_NAMES", "APP_ID_ORIG")]
        [System.ComponentModel.DefaultValue("PARENT")]
        [HiddenDataGrid(true)]
        [Required]
        [Attributes.Hidden(true, true, true)]
        public decimal APP_ID {
            get {
                return _APP_ID;
            }
            set {
                _APP_ID = value;
            }
        }

        /// <summary>
        /// A second property over the same _APP_ID field with different Hidden settings, so
        /// assigning either one changes both.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Aplicação", VarType.Decimal, 30, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationXIssCollection", "APP_NAMES", "APP_ID_ORIG")]
        [Attributes.Required]
        [Attributes.Hidden(false, false, false)]
        [Attributes.HiddenDataGrid(true)]
        public decimal APP_ID_ {
            get {
                return _APP_ID;
            }

            set {
                _APP_ID = value;
            }
        }

        /// <summary>
        /// The setter ignores value when _APP_ID has 7 or more characters and stores the first
        /// three characters of the padded APP_ID instead. With _APP_ID 1200345, setting ISS_ID to
        /// 99 stores 12. Shorter APP_IDs, such as 345 or the 6-digit 700045, keep the given value.
        /// </summary>
        [System.ComponentModel.DefaultValue("PARENT")]
        [Required]
        [Attributes.HiddenDataGrid(true)]
        [CYREVIA.Mercury.Library.Attributes.PrimaryKey]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Emissor", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.IssuerCollection", "ISS_DESCSHORT", "ISS_ID")]
        [CYREVIA.Mercury.Library.Attributes.ReadOnly]
        [Attributes.Hidden(false, true, true)]
        public decimal ISS_ID {
            get {
                return _ISS_ID;
            }
            set {
                if (_APP_ID.ToString().Length == 7) {
                    _ISS_ID = System.Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                }
                else if (_APP_ID.ToString().Length > 7) {
                    _ISS_ID = System.Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                }
                else {
                    _ISS_ID = value;
                } 
            }
        }

        /// <summary>
        /// Template part of the three-column key used by ValidateExist, the update and the delete.
        /// </summary>
        [PrimaryKey]
        [PropertyDetails("Template", VarType.Decimal, 15, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.CardTemplateCollection", "CTE_DESC", "CTE_ID")]
        [HiddenDataGrid(false)]
        public decimal CTE_ID {
            get {
                return _CTE_ID;
            }
            set {
                _CTE_ID = value;
            }
        }

        [PropertyDetails("Tipo Período", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.PeriodUseTypesCollection", "PUT_DESC", "PUT_ID", true, "")]
        public decimal PUT_ID {
            get {
                return _PUT_ID;
            }
            set {
                _PUT_ID = value;
            }
        }

        /// <summary>
        /// Add writes it even when 0, while Update writes it only when positive.
        /// </summary>
        [PropertyDetails("Grupo Tempo", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.TimeGroupsCollection", "TG_DESC", "TG_ID", true, "")]
        public decimal TG_ID {
            get {
                return _TG_ID;
            }
            set {
                _TG_ID = value;
            }
        }

        /// <summary>
        /// ValidateDateStatus requires it when DS_ID is 0 and forbids it when DS_ID is 1 or 2.
        /// </summary>
        [PropertyDetails("Validade", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ValidationPeriodsCollection", "VP_DESC", "VP_ID", true, "")]
        public decimal VP_ID {
            get {
                return _VP_ID;
            }
            set {
                _VP_ID = value;
            }
        }

        /// <summary>
        /// Add includes this column only when it is positive.
        /// </summary>
        [PropertyDetails("Grupos Linhas", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineGroupsCollection", "LG_DESC", "LG_ID", true, "")]
        public decimal LG_ID {
            get {
                return _LG_ID;
            }
            set {
                _LG_ID = value;
            }
        }

        /// <summary>
        /// Add includes this column only when it is positive.
        /// </summary>
        [HiddenDataGrid(true)]
        [Attributes.PropertyDetails("Linhas", VarType.Decimal, 30, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LinemtCollection", "LM_DESC", "LM_ID", true, "")]
        public decimal LM_ID {
            get {
                return _LM_ID;
            }
            set {
                _LM_ID = value;
            }
        }

        /// <summary>
        /// Selects the rule set in ValidateDateStatus. Only 0, 1 and 2 are accepted, and any other
        /// value makes Add and Update fail; the default of 0 is the fixed-dates case.
        /// </summary>
        [Required]
        [Attributes.HiddenDataGrid(true)]
        [Attributes.PropertyDetails("Tipo de Data", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.DateStatusCollection", "DS_DESC", "DS_ID", true, "")]
        public decimal DS_ID {
            get {
                return _DS_ID;
            }
            set {
                _DS_ID = value;
            }
        }

        /// <summary>
        /// Its LockedField names the same "DATAS FIXAS" date type under which ValidateDateStatus
        /// requires this value to be empty, meaning 0 or -1.
        /// </summary>
        [Attributes.PropertyDetails("Quantidade", VarType.Decimal, 0)]
        [Attributes.LockedField("subcboDS_ID", "DATAS FIXAS")]
        [Attributes.HiddenDataGrid(true)]
        public decimal CTA_VALDATEQTY {
            get {
                return _CTA_VALDATEQTY;
            }
            set {
                _CTA_VALDATEQTY = value;
            }
        }

        /// <summary>
        /// Must be empty (0 or -1) when DS_ID is 0, and filled when DS_ID is 1 or 2.
        /// </summary>
        [HiddenDataGrid(true)]
        [Attributes.LockedField("subcboDS_ID", "DATAS FIXAS")]
        [Attributes.PropertyDetails("Tipos de Validades", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ValidityTypesCollection", "VT_DESC", "VT_ID", true, "")]
        public decimal VT_ID {
            get {
                return _VT_ID;
            }
            set {
                _VT_ID = value;
            }
        }

        /// <summary>
        /// Add and Update always write this value, even when 0.
        /// </summary>
        [Attributes.HiddenDataGrid(true)]
        [Attributes.PropertyDetails("Lim/uso/período", VarType.Decimal, 0)]
        public decimal CTA_PERUSELIMIT {
            get {
                return _CTA_PERUSELIMIT;
            }
            set {
                _CTA_PERUSELIMIT = value;
            }
        }

        [Attributes.PropertyDetails("Restrição", VarType.Decimal, 0)]
        [Attributes.HiddenDataGrid(true)]
        [Attributes.Hidden(false, false, true)]
        public decimal CTA_RESTRICT {
            get {
                return _CTA_RESTRICT;
            }
            set {
                _CTA_RESTRICT = value;
            }
        }

        /// <summary>
        /// "I" makes Update delete the row; any other value, or null, updates it. Add does not read
        /// this property.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        [Attributes.Hidden(false, false, true)]
        [Attributes.HiddenDataGrid(true)]
        public string DeleteStatus {
            get {
                return _DeleteStatus;
            }
            set {
                _DeleteStatus = value;
            }
        }
        #endregion        

        #region Custom Exceptions

        /// <summary>
        /// Thrown only by ValidateDateStatus; Add and Update catch it and rethrow a plain Exception
        /// with the same message.
        /// </summary>
        [Serializable]
        public class DateStatusException : Exception {
            public DateStatusException() { }

            public DateStatusException(string pMessage)
                : base(pMessage) { }

            public DateStatusException(string pMessage, Exception pInner)
                : base(pMessage, pInner) { }

            /// <summary>
            /// Deserialization constructor, as the .NET serialization pattern expects for a
            /// [Serializable] exception.
            /// </summary>
            protected DateStatusException(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext)
                : base(pInfo, pContext) { }
        }

        #endregion
    }
}
