/*
 * Loads a provider into this object's backing fields, looking it up by document number or by id,
 * and can also fill it from values already in hand. Both Build overloads run a parameterised
 * SelectCommand against DataBase.Instance.CreateDatabase(), put the result in the shared Row and
 * copy each column into a field, turning DBNull into empty strings or zero. The id overload also
 * runs follow-up queries for the usage plan, corporate emails, corporate telephones and a system
 * login, then clears Row. The recharge validity methods reuse one query and overwrite Row, and
 * RechargeValidityGroup reads the PRV_ID already loaded, so a Build must run first.
 * BuildCollection skips the database and rebuilds Row as a one-row table whose columns mirror its
 * own parameters.
 */
#region Using Directives

using System;
using System.Data;
using System.Reflection;
using System.Security.Cryptography;
using CYREVIA.Framework.Math;
using CYREVIA.Framework.IO;
using static CYREVIA.Mercury.DataObjects.SecurityObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Utility;

using SelectCommand = CYREVIA.Framework.DataBase.SelectCommand;
using UpdateCommand = CYREVIA.Framework.DataBase.UpdateCommand;
using InsertCommand = CYREVIA.Framework.DataBase.InsertCommand;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

#endregion

namespace CYREVIA.Mercury.Library
{
    #region Using Directives

    #endregion

    namespace Class
    {
        #region Using Directives

        #endregion

        /// <summary>
        /// Represents a provider
        /// </summary>
        [Serializable]
        public partial class Provider : CYREVIA.Mercury.Library.Base.Object
        {
            #region Queries

            /// <summary>
            /// Active provider with its active login row (PROVIDERSINFO) and its CPF, CNPJ and CEI
            /// documents (DT_ID_1, DT_ID_2, DT_ID_3), each joined under its own alias so Build can
            /// append " AND PROVIDERDOCUMENTS_xxx.PRVDOC_NUMBER = ..." after the WHERE.
            /// </summary>
            private const string QUERYCONSTRUCTOR_CPF_CNPJ = @"SELECT PROVIDERS.*, PROVIDERSINFO.PRVINF_PSW, PROVIDERSINFO.PRVINF_UPDATEPSW, PROVIDERSINFO.PRVINF_PRVSRVID
                  FROM PROVIDERS
                  LEFT JOIN PROVIDERSINFO ON PROVIDERSINFO.PRV_ID = PROVIDERS.PRV_ID AND PROVIDERSINFO.PRVINF_STATUS = >>PRVINF_STATUS
                  LEFT JOIN PROVIDERDOCUMENTS PROVIDERDOCUMENTS_CPF ON PROVIDERDOCUMENTS_CPF.PRV_ID = PROVIDERS.PRV_ID AND PROVIDERDOCUMENTS_CPF.DT_ID = >>DT_ID_1 AND PROVIDERDOCUMENTS_CPF.PRVDOC_STATUS = >>PRVDOC_STATUS
                  LEFT JOIN PROVIDERDOCUMENTS PROVIDERDOCUMENTS_CNPJ ON PROVIDERDOCUMENTS_CNPJ.PRV_ID = PROVIDERS.PRV_ID AND PROVIDERDOCUMENTS_CNPJ.DT_ID = >>DT_ID_2 AND PROVIDERDOCUMENTS_CNPJ.PRVDOC_STATUS = >>PRVDOC_STATUS
                  LEFT JOIN PROVIDERDOCUMENTS PROVIDERDOCUMENTS_CEI ON PROVIDERDOCUMENTS_CEI.PRV_ID = PROVIDERS.PRV_ID AND PROVIDERDOCUMENTS_CEI.DT_ID = >>DT_ID_3 AND PROVIDERDOCUMENTS_CEI.PRVDOC_STATUS = >>PRVDOC_STATUS
                 WHERE PROVIDERS.PRV_STATUS = >>PRV_STATUS";

            /// <summary>
            /// One provider by PRV_ID, with its active login row (PROVIDERSINFO).
            /// </summary>
            private const string QUERYCONSTRUCTOR_ID = @"SELECT PROVIDERS.*, PROVIDERSINFO.PRVINF_PSW, PROVIDERSINFO.PRVINF_UPDATEPSW, PROVIDERSINFO.PRVINF_PRVSRVID
                  FROM PROVIDERS
                  LEFT JOIN PROVIDERSINFO ON PROVIDERSINFO.PRV_ID = PROVIDERS.PRV_ID AND PROVIDERSINFO.PRVINF_STATUS = >>PRVINF_STATUS
                 WHERE PROVIDERS.PRV_ID = >>PRV_ID";

            /// <summary>
            /// The recharge validity group the provider points to (PROVIDERS.RVG_ID).
            /// </summary>
            private const string SELECT_RECHARGEVALIDITYGROUP = @"SELECT RECHARGEVALIDITYGROUPS.RVG_ID, RECHARGEVALIDITYGROUPS.RVG_DESC, RECHARGEVALIDITYGROUPS.RVG_DAYSTORECHARGE
                  FROM RECHARGEVALIDITYGROUPS
                  JOIN PROVIDERS ON PROVIDERS.RVG_ID = RECHARGEVALIDITYGROUPS.RVG_ID
                 WHERE PROVIDERS.PRV_ID = >>PRV_ID";

            #endregion

            #region Public Methods

            /// <summary>
            /// Gets the appropriate query and fields to build
            /// </summary>
            /// <param name="pCpf_Cnpj">Gets the cpf_cnpj to build</param>
            /// <param name="pTipoDocumento">Gets the tipo do cpf_cnpj to build</param>
            protected void Build(string pCpf_Cnpj, int pTipoDocumento)
            {
                // The filter starts empty. Cases not listed, and cases 12 and 13, leave it empty,
                // so the base query runs with only its status and document-type conditions and no
                // document-number filter.
                string where = "";
                // Marks the cases whose input carries a provider id after a dash. This changes how
                // pCpf_Cnpj is split when the parameters are added below.
                bool telebuscatype = false;
                try
                {
                    // Each case appends a filter on one joined document alias. Cases 0 and 9 use
                    // the CPF alias, 1 and 10 the CNPJ alias and 11 the CEI alias. Cases 14, 15
                    // and 16 use the CNPJ, CPF and CEI aliases and also require PROVIDERS.PRV_ID.
                    switch (pTipoDocumento)
                    {
                        // ORDER BY 1 sorts on the first column selected from PROVIDERS, so several
                        // matching rows come back in a fixed order.
                        case 0:
                            where = " AND PROVIDERDOCUMENTS_CPF.PRVDOC_NUMBER = >>CPF_CNPJ ORDER BY 1";
                            break;
                        case 1:
                            where = " AND PROVIDERDOCUMENTS_CNPJ.PRVDOC_NUMBER = >>CPF_CNPJ ORDER BY 1";
                            break;
                        case 9:
                            where = " AND PROVIDERDOCUMENTS_CPF.PRVDOC_NUMBER = >>CPF_CNPJ ORDER BY 1";
                            break;
                        case 10:
                            where = " AND PROVIDERDOCUMENTS_CNPJ.PRVDOC_NUMBER = >>CPF_CNPJ ORDER BY 1";
                            break;
                        case 11:
                            where = " AND PROVIDERDOCUMENTS_CEI.PRVDOC_NUMBER = >>CPF_CNPJ ORDER BY 1";
                            break;
                        case 14:
                            // Cases 14 to 16 put a >>PRV_ID placeholder into the filter text, so
                            // the flag must be set here for the matching PRV_ID field to be added
                            // below.
                            telebuscatype = true;
                            where = " AND PROVIDERDOCUMENTS_CNPJ.PRVDOC_NUMBER = >>CPF_CNPJ AND PROVIDERS.PRV_ID = >>PRV_ID ORDER BY 1";
                            break;
                        case 15:
                            telebuscatype = true;
                            where = " AND PROVIDERDOCUMENTS_CPF.PRVDOC_NUMBER = >>CPF_CNPJ AND PROVIDERS.PRV_ID = >>PRV_ID ORDER BY 1";
                            break;
                        case 16:
                            telebuscatype = true;
                            where = " AND PROVIDERDOCUMENTS_CEI.PRVDOC_NUMBER = >>CPF_CNPJ AND PROVIDERS.PRV_ID = >>PRV_ID ORDER BY 1";
                            break;
                        case 12:
                            break;
                        case 13:
                            break;
                    }

                    // Plain concatenation works because the constant ends inside its WHERE clause
                    // and every filter begins with " AND". Any text appended later must keep ORDER
                    // BY last.
                    SelectCommand selectCommand = new SelectCommand(QUERYCONSTRUCTOR_CPF_CNPJ + where);
                    // One PRVDOC_STATUS value serves all three document joins, so only active
                    // documents of each type are joined. If a provider's matching document is not
                    // active, its joined number is NULL and the appended filter rejects the
                    // provider.
                    selectCommand.Fields.Add("PRVDOC_STATUS", 'A');
                    selectCommand.Fields.Add("PRVINF_STATUS", 'A');
                    selectCommand.Fields.Add("PRV_STATUS", 'A');
                    // These ids fill DT_ID_1, DT_ID_2 and DT_ID_3 and so decide which document
                    // type each alias holds. The switch above names the aliases, so changing an id
                    // here changes what every case that uses that alias matches.
                    selectCommand.Fields.Add("DT_ID_1", 6);
                    selectCommand.Fields.Add("DT_ID_2", 8);
                    selectCommand.Fields.Add("DT_ID_3", 14);
                    if (telebuscatype)
                    {
                        // Input such as "12345678000190-57" gives the document "12345678000190"
                        // and the provider id 57 as a decimal. Input with no dash makes index 1
                        // out of range, and that exception is rethrown. A part that is not numeric
                        // fails in Convert.ToDecimal.
                        selectCommand.Fields.Add("CPF_CNPJ", pCpf_Cnpj.Split('-')[0]);
                        selectCommand.Fields.Add("PRV_ID", Convert.ToDecimal(pCpf_Cnpj.Split('-')[1]));
                    }
                    else
                        selectCommand.Fields.Add("CPF_CNPJ", pCpf_Cnpj);
                    // Row keeps the loaded row after this overload returns. Every read below
                    // assumes the columns of PROVIDERS plus the three PROVIDERSINFO columns the
                    // query selects.
                    Row = selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
                    // The id is set through the PRV_ID member and parsed from the column's string
                    // form, while the id overload writes _PRV_ID directly.
                    PRV_ID = Convert.ToInt32(Row["PRV_ID"].ToString());
                    // The PROVIDERSINFO columns come from a LEFT JOIN, so they are DBNull when the
                    // provider has no active login row. In that case they fall back to empty
                    // strings or zero.
                    _PRVINF_UPDATEPSW = Row["PRVINF_UPDATEPSW"] == DBNull.Value ? "" : Row["PRVINF_UPDATEPSW"].ToString();
                    _PRVINF_PSW = Row["PRVINF_PSW"] == DBNull.Value ? "" : Row["PRVINF_PSW"].ToString();
                    // These text columns rely on ToString alone. A DBNull value becomes an empty
                    // string through DBNull.ToString, with no explicit check.
                    _PRV_DESC = Row["PRV_DESC"].ToString();
                    _PRV_SHORTDESC = Row["PRV_SHORTDESC"].ToString();
                    _PRV_LONGDESC = Row["PRV_LONGDESC"].ToString();
                    _PRV_CONTACTDEPARTMENT = Row["PRV_CONTACTDEPARTMENT"].ToString();
                    _PRV_RAMOATIV = Row["PRV_RAMOATIV"].ToString();
                    // Numeric columns map DBNull to 0 and otherwise go through Convert.ToDecimal,
                    // so a stored 2.5 stays 2.5m.
                    _PRV_ADMINTAX = Row["PRV_ADMINTAX"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_ADMINTAX"]);
                    _PRV_MINADMINTAX = Row["PRV_MINADMINTAX"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_MINADMINTAX"]);
                    _PRV_MAXNEGACCOUNTVALUE = Row["PRV_MAXNEGACCOUNTVALUE"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_MAXNEGACCOUNTVALUE"]);
                    _PRV_UNIQUEFUNC = Row["PRV_UNIQUEFUNC"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_UNIQUEFUNC"]);
                    _PRVINF_PRVSRVID = Row["PRVINF_PRVSRVID"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRVINF_PRVSRVID"]);
                    _PRV_RECEIVENEWS = Row["PRV_RECEIVENEWS"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_RECEIVENEWS"]);
                    _PRV_HOMEPAGE = Row["PRV_HOMEPAGE"] == DBNull.Value ? "" : Row["PRV_HOMEPAGE"].ToString();
                    _PRV_CODE = Row["PRV_CODE"] == DBNull.Value ? "" : Row["PRV_CODE"].ToString();
                    _PRV_QTYCREDITS = Row["PRV_QTYCREDITS"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_QTYCREDITS"]);
                    _PRV_CONTACTDEPARTMENT = Row["PRV_CONTACTDEPARTMENT"].ToString();
                    // Convert.ToChar needs a string of exactly one character. A NULL status
                    // becomes "" and throws FormatException. Rows that pass the WHERE clause carry
                    // 'A', which is then cast to ProviderStatusType.
                    _PRV_STATUS = (ProviderStatusType)Convert.ToChar(Row["PRV_STATUS"].ToString());
                    _PRV_CONTACT = Row["PRV_CONTACT"].ToString();
                    _PRV_CARDTYPE = Row["PRV_CARDTYPE"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_CARDTYPE"]);
                    _PRV_CARDVALUE = Row["PRV_CARDVALUE"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_CARDVALUE"]);
                    _PRV_CARDUSED = Row["PRV_CARDUSED"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_CARDUSED"]);
                    _PRV_COMMENT = Row["PRV_COMMENT"] == DBNull.Value ? "" : Row["PRV_COMMENT"].ToString();
                    _PRV_FEEDBACK = Row["PRV_FEEDBACK"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_FEEDBACK"]);
                    // This overload does not set RVG_ID, the corporate fields, delivery, contract,
                    // cancel tax or the owner ids, which the id overload does set. Those fields
                    // keep whatever values they held before.
                    _PRV_MIGRATIONSTATUS = Row["PRV_MIGRATIONSTATUS"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_MIGRATIONSTATUS"]);
                }
                catch (Exception ex)
                {
                    // Any failure in the lookup or in a conversion reaches the caller as the same
                    // exception object.
                    throw ex;
                }
            }

            /// <summary>
            /// Runs the recharge validity group query for the PRV_ID already loaded, stores
            /// RVG_DAYSTORECHARGE and returns it as a string. It replaces Row with the group row,
            /// dropping the provider row the document overload left there.
            /// </summary>
            public string RechargeValidityGroup()
            {
                SelectCommand selectCommand = new SelectCommand(
                    SELECT_RECHARGEVALIDITYGROUP
                );
                // The id comes from this instance, so a Build must have set PRV_ID before this
                // call.
                selectCommand.Fields.Add("PRV_ID", PRV_ID);
                Row = selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

                // ToString turns a NULL days value into "" rather than failing.
                RVG_DAYSTORECHARGE = Row["RVG_DAYSTORECHARGE"].ToString();
                return RVG_DAYSTORECHARGE;
            }

            /// <summary>
            /// Runs the same group query for an explicit id, independent of what is loaded. It
            /// still overwrites Row and RVG_ID on this instance.
            /// </summary>
            public string RechargeValidityGroup_ID(int pPRV_ID)
            {
                SelectCommand selectCommand = new SelectCommand(
                    SELECT_RECHARGEVALIDITYGROUP
                );
                // The join goes through PROVIDERS.RVG_ID, so a provider with no group or no such
                // id yields no group row.
                selectCommand.Fields.Add("PRV_ID", pPRV_ID);
                Row = selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

                RVG_ID = Row["RVG_ID"].ToString();
                return RVG_ID;
            }


            /// <summary>
            /// Loads the provider with the given id
            /// </summary>
            /// <param name="pId"></param>
            protected void Build(decimal pId)
            {
                // Every step sits in one try block, so a failure in any follow-up query aborts the
                // whole load after the earlier fields are already set.
                try
                {
                    int I = 0;

                    SelectCommand selectCommand = new SelectCommand(
                        QUERYCONSTRUCTOR_ID
                    );
                    // Only the active PROVIDERSINFO row is joined. The WHERE clause tests only
                    // PRV_ID, so providers of any status load here, unlike the document overload.
                    selectCommand.Fields.Add("PRVINF_STATUS", 'A');
                    selectCommand.Fields.Add("PRV_ID", pId);

                    // The first query fills Row, and every column read below comes from that row.
                    Row = selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

                    // The id is read back from the row rather than copied from pId. The email and
                    // telephone queries below use this field.
                    _PRV_ID = Convert.ToDecimal(Row["PRV_ID"].ToString());
                    _PRVINF_UPDATEPSW = Row["PRVINF_UPDATEPSW"] == DBNull.Value ? "" : Row["PRVINF_UPDATEPSW"].ToString();
                    _PRVINF_PSW = Row["PRVINF_PSW"] == DBNull.Value ? "" : Row["PRVINF_PSW"].ToString();
                    _PRV_DESC = Row["PRV_DESC"].ToString();
                    // RVG_ID is kept as text. A NULL group becomes "".
                    _RVG_ID = Row["RVG_ID"].ToString();
                    _PRV_SHORTDESC = Row["PRV_SHORTDESC"].ToString();
                    _PRV_LONGDESC = Row["PRV_LONGDESC"].ToString();
                    _PRV_CONTACTDEPARTMENT = Row["PRV_CONTACTDEPARTMENT"].ToString();
                    _PRV_RAMOATIV = Row["PRV_RAMOATIV"].ToString();
                    _PRV_RECEIVENEWS = Row["PRV_RECEIVENEWS"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_RECEIVENEWS"]);
                    _PRV_HOMEPAGE = Row["PRV_HOMEPAGE"] == DBNull.Value ? "" : Row["PRV_HOMEPAGE"].ToString();
                    _PRV_QTYCREDITS = Row["PRV_QTYCREDITS"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_QTYCREDITS"]);
                    _PRV_CODE = Row["PRV_CODE"] == DBNull.Value ? "" : Row["PRV_CODE"].ToString();
                    _PRV_STATUS = (ProviderStatusType)Convert.ToChar(Row["PRV_STATUS"].ToString());
                    _PRV_CONTACT = Row["PRV_CONTACT"].ToString();
                    _PRV_ADMINTAX = Row["PRV_ADMINTAX"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_ADMINTAX"]);
                    _PRV_MINADMINTAX = Row["PRV_MINADMINTAX"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_MINADMINTAX"]);
                    _PRV_MAXNEGACCOUNTVALUE = Row["PRV_MAXNEGACCOUNTVALUE"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_MAXNEGACCOUNTVALUE"]);
                    // The corporate columns map DBNull to 0, or to "" for the contact, as the
                    // other optional columns do.
                    _PRV_MAXIMUMCARD_CORP = Row["PRV_MAXIMUMCARD_CORP"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_MAXIMUMCARD_CORP"]);
                    _PRV_CARDVALUE_CORP = Row["PRV_CARDVALUE_CORP"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_CARDVALUE_CORP"]);
                    _PRV_ADMINTAXCARD_CORP = Row["PRV_ADMINTAXCARD_CORP"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_ADMINTAXCARD_CORP"]);
                    _PRV_MINADMINTAXCARD_CORP = Row["PRV_MINADMINTAXCARD_CORP"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_MINADMINTAXCARD_CORP"]);
                    _PRV_MINCARDORDER_CORP = Row["PRV_MINCARDORDER_CORP"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_MINCARDORDER_CORP"]);
                    _PRV_MAXCARDORDER_CORP = Row["PRV_MAXCARDORDER_CORP"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_MAXCARDORDER_CORP"]);
                    _PRV_ADMINTAX_CORP = Row["PRV_ADMINTAX_CORP"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_ADMINTAX_CORP"]);
                    _PRV_MINADMINTAX_CORP = Row["PRV_MINADMINTAX_CORP"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_MINADMINTAX_CORP"]);
                    _PRV_MINFIRSTRECHARGE_CORP = Row["PRV_MINFIRSTRECHARGE_CORP"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_MINFIRSTRECHARGE_CORP"]);
                    _PRV_MINRECHARGE_CORP = Row["PRV_MINRECHARGE_CORP"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_MINRECHARGE_CORP"]);
                    _PRV_MAXRECHARGE_CORP = Row["PRV_MAXRECHARGE_CORP"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_MAXRECHARGE_CORP"]);
                    _PRV_CONTACT_CORP = Row["PRV_CONTACT_CORP"] == DBNull.Value ? "" : Row["PRV_CONTACT_CORP"].ToString();
                    _PRV_UNIQUEFUNC = Row["PRV_UNIQUEFUNC"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_UNIQUEFUNC"]);
                    _PRVINF_PRVSRVID = Row["PRVINF_PRVSRVID"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRVINF_PRVSRVID"]);
                    _PRV_CARDTYPE = Row["PRV_CARDTYPE"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_CARDTYPE"]);
                    _PRV_CARDVALUE = Row["PRV_CARDVALUE"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_CARDVALUE"]);
                    _PRV_CARDUSED = Row["PRV_CARDUSED"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_CARDUSED"]);
                    _PRV_COMMENT = Row["PRV_COMMENT"] == DBNull.Value ? "" : Row["PRV_COMMENT"].ToString();
                    _PRV_FEEDBACK = Row["PRV_FEEDBACK"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_FEEDBACK"]);
                    _PRV_DELIVERY = Row["PRV_DELIVERY"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_DELIVERY"]);
                    _PRV_ACCEPTCONTRACT = Row["PRV_ACCEPTCONTRACT"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_ACCEPTCONTRACT"]);
                    _PRV_CHARGECANCELTAX = Row["PRV_CHARGECANCELTAX"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_CHARGECANCELTAX"]);
                    _PRV_MIGRATIONSTATUS = Row["PRV_MIGRATIONSTATUS"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PRV_MIGRATIONSTATUS"]);
                    // Unboxing with (decimal?) needs the stored object to be exactly a decimal, or
                    // it throws InvalidCastException. Unlike the other numeric columns, NULL
                    // becomes null here rather than 0.
                    _OWN_ID = Row["OWN_ID"] == DBNull.Value ? (decimal?)null : (decimal?)Row["OWN_ID"];
                    _CED_ID = Row["CED_ID"] == DBNull.Value ? (decimal?)null : (decimal?)Row["CED_ID"];

                    // Usage plan values are loaded only when the card type is 3. For any other
                    // type, _PRVUP_PAYLIMITDAY and _PRVUP_NEXTBILLPROCESS keep their previous
                    // values.
                    if (_PRV_CARDTYPE == 3)
                    {
                        selectCommand = new SelectCommand("SELECT PRVUP_PAYLIMITDAY, PRVUP_NEXTBILLPROCESS FROM PROVIDERXUSAGEPLAN WHERE PRV_ID = >>PRV_ID AND PRVUP_STATUS = 'A'");
                        selectCommand.Fields.Add("PRV_ID", pId);

                        // When the returned plan row is null, both plan fields are left untouched.
                        DataRow dataRowPRVUP = selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
                        if (dataRowPRVUP != null)
                        {
                            // The column names come from the ProviderXUsagePlanTd definitions, not
                            // from string literals. A NULL pay-limit day becomes 0.
                            _PRVUP_PAYLIMITDAY = dataRowPRVUP[TableDefinitions.ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY.Name] == DBNull.Value ? 0 : Convert.ToInt32(dataRowPRVUP[TableDefinitions.ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY.Name]);
                            // A NULL next-bill date becomes DateTime.MinValue rather than null.
                            _PRVUP_NEXTBILLPROCESS = dataRowPRVUP[TableDefinitions.ProviderXUsagePlanTd._PRVUP_NEXTBILLPROCESS.Name] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(dataRowPRVUP[TableDefinitions.ProviderXUsagePlanTd._PRVUP_NEXTBILLPROCESS.Name]);
                        }
                    }

                    // Loads email accounts in status A or B, with each type's description joined
                    // from EMAILTYPES.
                    selectCommand = new SelectCommand("SELECT PROVIDEREMAILS.EMT_ID, EMT_DESC, PRVEM_ACCOUNT,PRVEM_SEQNBR \r\n                                                        FROM PROVIDEREMAILS \r\n                                                            JOIN EMAILTYPES ON PROVIDEREMAILS.EMT_ID = EMAILTYPES.EMT_ID \r\n                                                        WHERE PRV_ID = >>PRV_ID\r\n                                                            AND PRVEM_STATUS IN ('A','B')");
                    selectCommand.Fields.Add("PRV_ID", _PRV_ID);

                    DataTable dataTable = selectCommand.ReturnData(DataBase.Instance.CreateDatabase());

                    // With no email rows the array is not assigned and keeps its previous value.
                    if (dataTable.Rows.Count > 0)
                    {
                        // DataTable.Select filters in memory to email types 3 and 4, while the SQL
                        // returns every type.
                        DataRow[] list = dataTable.Select("EMT_ID in (3, 4)");
                        // The array is sized from all returned rows, and the loop writes only the
                        // matching rows from index 0 upward.
                        _PRVEM_EMAILS_CORP = new ProviderEmails[dataTable.Rows.Count];
                        I = 0;
                        foreach (DataRow dataRow in list)
                        {
                            _PRVEM_EMAILS_CORP[I] =
                                new ProviderEmails(dataRow["EMT_ID"] == DBNull.Value ? 0 : Convert.ToDecimal(dataRow["EMT_ID"]),
                                dataRow["EMT_DESC"] == DBNull.Value ? string.Empty : dataRow["EMT_DESC"].ToString(),
                                dataRow["PRVEM_ACCOUNT"] == DBNull.Value ? string.Empty : dataRow["PRVEM_ACCOUNT"].ToString()
                                );
                            I = I + 1;
                        }
                    }

                    // Loads active telephones in PRVTEL_SEQNBR order, with type descriptions
                    // joined from TELEPHONETYPES.
                    selectCommand = new SelectCommand("SELECT PROVIDERTELEPHONES.TT_ID, TT_DESC, PRVTEL_AREACODE, PRVTEL_NUMBER, PRVTEL_COMPLEMENT  \r\n                                                                    FROM PROVIDERTELEPHONES\r\n\t\t\t                                                        JOIN TELEPHONETYPES ON PROVIDERTELEPHONES.TT_ID = TELEPHONETYPES.TT_ID\r\n\t\t\t                                                        WHERE PRV_ID = >>PRV_ID\r\n\t\t\t                                                          AND PRVTEL_STATUS = 'A'\r\n                                                                    ORDER BY PROVIDERTELEPHONES.PRVTEL_SEQNBR");
                    selectCommand.Fields.Add("PRV_ID", _PRV_ID);

                    dataTable = selectCommand.ReturnData(DataBase.Instance.CreateDatabase());

                    // With no telephone rows the array is not assigned and keeps its previous
                    // value.
                    if (dataTable.Rows.Count > 0)
                    {
                        // The in-memory filter keeps telephone types 6 and 7 only.
                        DataRow[] list = dataTable.Select("TT_ID in (6, 7)");
                        _PRVTEL_TELEPHONES_CORP = new ProviderTelephones[dataTable.Rows.Count];
                        I = 0;
                        foreach (DataRow dataRow in list)
                        {
                            _PRVTEL_TELEPHONES_CORP[I] =
                                new ProviderTelephones(dataRow["TT_ID"] == DBNull.Value ? 0 : Convert.ToDecimal(dataRow["TT_ID"]),
                                                       dataRow["TT_DESC"] == DBNull.Value ? string.Empty : dataRow["TT_DESC"].ToString(),
                                                       dataRow["PRVTEL_AREACODE"] == DBNull.Value ? string.Empty : dataRow["PRVTEL_AREACODE"].ToString(),
                                                       dataRow["PRVTEL_NUMBER"] == DBNull.Value ? string.Empty : dataRow["PRVTEL_NUMBER"].ToString(),
                                                       dataRow["PRVTEL_COMPLEMENT"] == DBNull.Value ? string.Empty : dataRow["PRVTEL_COMPLEMENT"].ToString()
                                                       );
                            I = I + 1;
                        }
                    }

                    // Looks up an active system user linked to this provider whose user type,
                    // language and SU_HRID equal the fixed values below. The ORDER BY makes the
                    // first row the lowest login name in sort order.
                    selectCommand = new SelectCommand("SELECT SU.SU_LOGINNAME,SU.SU_ID,SU.SU_STATUS, SU.USRUT_SEQNBR\r\n                                                                   FROM SYSTEMUSERS SU\r\n                                                                  INNER JOIN USERTYPES UT\r\n                                                                     ON UT.UT_ID = SU.UT_ID\r\n                                                                  WHERE SU.SU_STATUS = >>SU_STATUS\r\n                                                                        AND UT.UT_TYPE = >>UT_TYPE\r\n                                                                        AND SU.LNG_ID = >>LNG_ID\r\n                                                                        AND SU.SU_HRID = >>SU_HRID  \r\n                                                                        AND SU.PRV_ID = >>PRV_ID  \r\n                                                                  ORDER BY SU.SU_LOGINNAME");
                    selectCommand.Fields.Add("SU_STATUS", 'A');
                    selectCommand.Fields.Add("UT_TYPE", '7');
                    selectCommand.Fields.Add("LNG_ID", '1');
                    selectCommand.Fields.Add("SU_HRID", '1');
                    // This query takes the id from the PRV_ID member, while the two queries above
                    // pass _PRV_ID.
                    selectCommand.Fields.Add("PRV_ID", PRV_ID);

                    dataTable = selectCommand.ReturnData(DataBase.Instance.CreateDatabase());

                    // If no user matches, PRV_LOGIN_CORP keeps its previous value. If several
                    // match, only the first by login name is used.
                    if (dataTable != null && dataTable.Rows.Count > 0)
                        PRV_LOGIN_CORP = dataTable.Rows[0]["SU_LOGINNAME"].ToString();
                }

                catch (Exception ex)
                {
                    // Failures reach the caller as the same exception object, after the finally
                    // block has cleared Row.
                    throw ex;
                }
                finally
                {
                    // Row is cleared on both success and failure, so after this overload Row is
                    // null, unlike after the document overload.
                    Row = null;
                }
            }


            /// <summary>
            /// Fills the fields from values the caller already holds, with no query. The object
            /// parameters take raw column values, DBNull included.
            /// </summary>
            public void BuildCollection(decimal pPRV_ID, string pPRV_LONGDESC, string pPRV_DESC, object pPRV_SHORTDESC, object pPRV_CONTACT, object pPRVINF_PSW, string pPRV_STATUS, object pPRVINF_UPDATEPSW, object pPRV_CONTACTDEPARTMENT, object pPRV_RECEIVENEWS, object pPRV_HOMEPAGE, object pPRV_CODE, object pPRV_QTYCREDITS, object pPRV_RAMOATIV, object pPRV_ADMINTAX, object pPRV_MINADMINTAX, object pPRV_MAXNEGACCOUNTVALUE, object pPRV_UNIQUEFUNC, object pPRVINF_PRVSRVID, object pPRV_CARDTYPE, object pPRV_CARDVALUE, object pPRV_CARDUSED, object pPRV_COMMENT, object pPRV_FEEDBACK, object pPRV_CHARGECARD, object pPRV_DELIVERY, object pPRV_MIGRATIONSTATUS)
            {
                // pPRV_ID, pPRV_DESC and pPRV_LONGDESC are copied as given. pPRV_STATUS must be a
                // one-character string, or Convert.ToChar throws.
                _PRV_ID = pPRV_ID;
                _PRV_STATUS = (ProviderStatusType)Convert.ToChar(pPRV_STATUS);
                _PRV_DESC = pPRV_DESC;
                // Each object argument maps DBNull to "" or 0. Any other value must convert, so
                // "12.5" or 12.5m both give 12.5 for decimal fields.
                _PRV_SHORTDESC = pPRV_SHORTDESC == DBNull.Value ? "" : pPRV_SHORTDESC.ToString();
                _PRV_LONGDESC = pPRV_LONGDESC;
                _PRV_RAMOATIV = pPRV_RAMOATIV == DBNull.Value ? "" : pPRV_RAMOATIV.ToString();
                _PRV_CODE = pPRV_CODE == DBNull.Value ? "" : pPRV_CODE.ToString();
                _PRV_RECEIVENEWS = pPRV_RECEIVENEWS == DBNull.Value ? 0 : Convert.ToDecimal(pPRV_RECEIVENEWS);
                _PRV_QTYCREDITS = pPRV_QTYCREDITS == DBNull.Value ? 0 : Convert.ToDecimal(pPRV_QTYCREDITS);
                _PRV_HOMEPAGE = pPRV_HOMEPAGE == DBNull.Value ? "" : pPRV_HOMEPAGE.ToString();
                _PRV_CONTACT = pPRV_CONTACT == DBNull.Value ? "" : pPRV_CONTACT.ToString();
                _PRVINF_PSW = pPRVINF_PSW == DBNull.Value ? "" : pPRVINF_PSW.ToString();
                _PRVINF_UPDATEPSW = pPRVINF_UPDATEPSW == DBNull.Value ? "" : pPRVINF_UPDATEPSW.ToString();
                _PRVINF_PSW = pPRVINF_PSW == DBNull.Value ? "" : pPRVINF_PSW.ToString();
                _PRV_CONTACTDEPARTMENT = pPRV_CONTACTDEPARTMENT == DBNull.Value ? "" : pPRV_CONTACTDEPARTMENT.ToString();
                _PRV_ADMINTAX = pPRV_ADMINTAX == DBNull.Value ? 0 : Convert.ToDecimal(pPRV_ADMINTAX);
                _PRV_MINADMINTAX = pPRV_MINADMINTAX == DBNull.Value ? 0 : Convert.ToDecimal(pPRV_MINADMINTAX);
                _PRV_MAXNEGACCOUNTVALUE = pPRV_MAXNEGACCOUNTVALUE == DBNull.Value ? 0 : Convert.ToDecimal(pPRV_MAXNEGACCOUNTVALUE);
                _PRV_UNIQUEFUNC = pPRV_UNIQUEFUNC == DBNull.Value ? 0 : Convert.ToDecimal(pPRV_UNIQUEFUNC);
                _PRVINF_PRVSRVID = pPRVINF_PRVSRVID == DBNull.Value ? 0 : Convert.ToDecimal(pPRVINF_PRVSRVID);
                _PRV_CARDTYPE = pPRV_CARDTYPE == DBNull.Value ? 0 : Convert.ToDecimal(pPRV_CARDTYPE);
                _PRV_CARDVALUE = pPRV_CARDVALUE == DBNull.Value ? 0 : Convert.ToDecimal(pPRV_CARDVALUE);
                _PRV_CARDUSED = pPRV_CARDUSED == DBNull.Value ? 0 : Convert.ToDecimal(pPRV_CARDUSED);
                _PRV_COMMENT = pPRV_COMMENT == DBNull.Value ? "" : pPRV_COMMENT.ToString();
                _PRV_FEEDBACK = pPRV_FEEDBACK == DBNull.Value ? 0 : Convert.ToDecimal(pPRV_FEEDBACK);
                // pPRV_CHARGECARD is stored here, though neither Build overload reads that column.
                _PRV_CHARGECARD = pPRV_CHARGECARD == DBNull.Value ? 0 : Convert.ToDecimal(pPRV_CHARGECARD);
                _PRV_DELIVERY = pPRV_DELIVERY == DBNull.Value ? 0 : Convert.ToDecimal(pPRV_DELIVERY);
                _PRV_MIGRATIONSTATUS = pPRV_MIGRATIONSTATUS == DBNull.Value ? 0 : Convert.ToDecimal(pPRV_MIGRATIONSTATUS);

                // Row is then rebuilt from the raw arguments, so code reading Row sees these
                // values. The columns are discovered by reflection on this method.
                DataTable dataTable = new DataTable();
                // GetMethod looks up the public BuildCollection by name on the runtime type of
                // this object.
                MethodInfo methodInfo = GetType().GetMethod("BuildCollection");
                ParameterInfo[] parameters = methodInfo.GetParameters();

                foreach (ParameterInfo parameter in parameters)
                {
                    // Columns take the parameter names, prefix included (pPRV_ID, not PRV_ID), so
                    // Row's column names differ from those the Build overloads leave. Column types
                    // follow the declared types: decimal for pPRV_ID, string for three parameters
                    // and object for the rest.
                    dataTable.Columns.Add(parameter.Name, parameter.ParameterType);
                }

                // NewRow creates a row with the table's schema but does not add it to
                // dataTable.Rows, so Row is a detached row.
                DataRow dataRow = dataTable.NewRow();
                // ItemArray assigns by position, so this array must list the arguments in exactly
                // the signature's order. A parameter added to the signature needs its value added
                // here at the same position.
                dataRow.ItemArray = new object[] { pPRV_ID, pPRV_LONGDESC, pPRV_DESC, pPRV_SHORTDESC, pPRV_CONTACT, pPRVINF_PSW, pPRV_STATUS, pPRVINF_UPDATEPSW, pPRV_CONTACTDEPARTMENT, pPRV_RECEIVENEWS, pPRV_HOMEPAGE, pPRV_CODE, pPRV_QTYCREDITS, pPRV_RAMOATIV, pPRV_ADMINTAX, pPRV_MINADMINTAX, pPRV_MAXNEGACCOUNTVALUE, pPRV_UNIQUEFUNC, pPRVINF_PRVSRVID, pPRV_CARDTYPE, pPRV_CARDVALUE, pPRV_CARDUSED, pPRV_COMMENT, pPRV_FEEDBACK, pPRV_CHARGECARD, pPRV_DELIVERY, pPRV_MIGRATIONSTATUS };
                // Row holds the raw arguments, including any DBNull values, not the converted
                // field values set above.
                Row = dataRow;
            }
            #endregion
        }
    }
}
